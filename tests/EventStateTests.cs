/*
 * Exercises the event hub and the state machine in Host-built scenes. Hub builds an EventManager
 * and hands back the static EventManager.G, which each event test uses as its hub. Machine passes
 * each listed state to AddState in Awake and enters the first in Start. Probe writes every hook
 * and UnityEvent into one shared log, so the order of a whole state change can be asserted as a
 * single list. The UI tests check that a state's screen is shown on entry and hidden on exit, and
 * how a fading screen keeps its delays.
 */
using System.Collections.Generic;
using DG.Tweening;
using tormenex;
using tormenex.EventSystem;
using tormenex.StateSystem;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EventStateTests : SceneTest
    {
        class Ping : EventManager.NoxEvent { }
        /// <summary>
        /// SubPing derives from Ping so the tests can check that listeners match on the exact type
        /// only.
        /// </summary>
        class SubPing : Ping { }

        static EventManager Hub()
        {
            // The component the lambda returns is discarded; EventManager.G is read afterwards, so
            // the built manager must have set G.
            Host.Build(() => new GameObject("events").AddComponent<EventManager>());
            return EventManager.G;
        }

        [Fact]
        public void RaiseCallsEveryListenerOfTheEventsType()
        {
            EventManager hub = Hub();
            List<object> got = new List<object>();
            hub.AddListener<Ping>(e => got.Add(e));
            hub.AddListener<Ping>(e => got.Add("second"));
            Ping ping = new Ping();
            hub.Raise(ping);
            // The whole list is compared, so it also fixes the order: listeners run in the order
            // they were added.
            Assert.Equal(new object[] { ping, "second" }, got);
        }

        [Fact]
        public void ListenersMatchTheExactTypeOnceEachUntilRemoved()
        {
            EventManager hub = Hub();
            int typed = 0, simple = 0, sub = 0;
            EventManager.EventDelegate<Ping> onPing = e => typed++;
            EventManager.SimpleDelegate onSimple = () => simple++;
            EventManager.EventDelegate<SubPing> onSub = e => sub++;
            hub.AddListener(onPing);
            // Each delegate is added twice, yet one Ping raises each counter by only one, so a
            // repeated add of the same delegate has no effect.
            hub.AddListener(onPing);
            hub.AddSimpleListener(typeof(Ping), onSimple);
            hub.AddSimpleListener(typeof(Ping), onSimple);
            // a subclass reaches no listener of its base
            hub.Raise(new SubPing());
            Assert.Equal((0, 0), (typed, simple));
            hub.Raise(new Ping());
            Assert.Equal((1, 1), (typed, simple));

            // removing one leaves the others of its type; removing twice does nothing
            hub.RemoveListener(onPing);
            hub.RemoveListener(onPing);
            hub.Raise(new Ping());
            // At (1, 2), the typed listener is gone after the first remove, while the simple
            // listener of the same type still fires.
            Assert.Equal((1, 2), (typed, simple));
            // A removed delegate can be added again and fires again, giving (2, 3).
            hub.AddListener(onPing);
            hub.Raise(new Ping());
            Assert.Equal((2, 3), (typed, simple));

            // with its last listener gone a type raises nothing
            hub.AddListener(onSub);
            hub.RemoveListener(onSub);
            hub.Raise(new SubPing());
            Assert.Equal(0, sub);
        }

        /// <summary>
        /// Start indexes states[0], so a Machine needs at least one state before it starts.
        /// </summary>
        class Machine : StateMachine<Machine>
        {
            public List<State<Machine>> states = new List<State<Machine>>();
            void Awake() { states.ForEach(AddState); }
            void Start() { ChangeState(states[0]); }
        }

        /// <summary>
        /// Each hook appends to the shared log under the state's name, and updated sums the
        /// deltaTime passed to StateUpdate, which measures how long the state ran.
        /// </summary>
        class Probe : State<Machine>
        {
            public List<string> log;
            public float updated;
            /// <summary>
            /// null maps to "none", which is how the first begin shows as "a begin none": no state
            /// precedes it.
            /// </summary>
            string Name(State<Machine> state) { return state == null ? "none" : state.stateName; }
            public override void StateInitialized() { log.Add(stateName + " init"); }
            public override void StateBegin(State<Machine> previous) { log.Add(stateName + " begin " + Name(previous)); }
            public override void StateUpdate(float deltaTime) { updated += deltaTime; }
            public override void StateEnd(State<Machine> next) { log.Add(stateName + " end " + Name(next)); }
        }

        static Probe AddProbe(GameObject go, string name, List<string> log)
        {
            Probe probe = go.AddComponent<Probe>();
            (probe.stateName, probe.log) = (name, log);
            // These UnityEvent entries land after the matching override's entry, as the expected
            // log shows with "a begin none" before "a onBegin".
            probe.onStateBegin.AddListener(() => log.Add(name + " onBegin"));
            probe.onStateEnd.AddListener(() => log.Add(name + " onEnd"));
            return probe;
        }

        static Machine Build(List<string> log, params string[] names)
        {
            Machine machine = null;
            Host.Build(() =>
            {
                machine = new GameObject("machine").AddComponent<Machine>();
                foreach (string name in names)
                    machine.states.Add(AddProbe(machine.gameObject, name, log));
            });
            return machine;
        }

        [Fact]
        public void MachineRunsItsStatesWithTheirHooksAndEvents()
        {
            List<string> log = new List<string>();
            Machine machine = Build(log, "a", "b");
            Probe a = (Probe)machine.states[0], b = (Probe)machine.states[1];
            Host.Frame(2);
            machine.ChangeState(b);
            // The second ChangeState targets the state that is already current and adds nothing to
            // the log.
            machine.ChangeState(b);
            Host.Frame();
            // Both init entries come before any begin, and the switch logs a's end hook and end
            // event before b's begin.
            Assert.Equal(new[] { "a init", "b init", "a begin none", "a onBegin", "a end b", "a onEnd", "b begin a", "b onBegin" }, log);
            // State a ran for two frames and b for one, so with frames of 1/60 s the sums are 2/60
            // and 1/60.
            Assert.Equal(2 / 60f, a.updated, 5);
            Assert.Equal(1 / 60f, b.updated, 5);
        }

        class Panel : UIScreen { }
        class PanelState : UIState<Machine> { }

        [Fact]
        public void UIStateShowsItsScreenOnEntryAndHidesItOnExit()
        {
            Machine machine = null;
            CanvasGroup group = null;
            Host.Build(() =>
            {
                machine = new GameObject("machine").AddComponent<Machine>();
                PanelState menu = machine.gameObject.AddComponent<PanelState>();
                menu.uIScreen = new GameObject("menu").AddComponent<Panel>();
                // group is read right after the Panel is added, so a UIScreen is expected to carry
                // a CanvasGroup from the moment it exists.
                group = menu.uIScreen.GetComponent<CanvasGroup>();
                machine.states.Add(menu);
                machine.states.Add(AddProbe(machine.gameObject, "play", new List<string>()));
            });
            // a screen starts hidden
            Assert.Equal((0f, false), (group.alpha, group.blocksRaycasts));
            Host.Frame();
            // After the first frame, Machine's Start has entered the menu state, which shows its
            // screen.
            Assert.Equal((1f, true), (group.alpha, group.blocksRaycasts));
            // Leaving the menu for the play probe hides the screen at once, with no frame stepped.
            machine.ChangeState(machine.states[1]);
            Assert.Equal((0f, false), (group.alpha, group.blocksRaycasts));
        }

        class FadePanel : FadeUIScreen { }

        [Fact]
        public void FadeUIScreenShowsAfterItsDelayAndIsDisabledAfterItsFadeOut()
        {
            FadePanel screen = null;
            CanvasGroup title = null;
            Host.Build(() =>
            {
                screen = new GameObject("fade").AddComponent<FadePanel>();
                screen.generalDelay = 0.5f;
                screen.durationFactor = 2;
                // The fade-out is followed by a disable one second later, which the frame counts
                // below are built around.
                screen.timeToDisableWhenFadeout = 1;
                GameObject child = new GameObject("title");
                child.transform.SetParent(screen.transform, false);
                title = child.AddComponent<CanvasGroup>();
                child.AddComponent<DOTweenAnimation>().duration = 0.25f;
            });
            CanvasGroup group = screen.GetComponent<CanvasGroup>();
            int shown = 0, hidden = 0;
            screen.onShow.AddListener(() => shown++);
            screen.onUnShow.AddListener(() => hidden++);

            screen.Show();
            // The 0.5 s generalDelay is thirty frames, so 29 frames leave the screen hidden and 31
            // show it.
            Host.Frame(29);
            Assert.Equal((0f, 0), (group.alpha, shown));
            Host.Frame(2);
            Assert.Equal((1f, true, 1), (group.alpha, group.blocksRaycasts, shown));
            // the animation, its duration doubled, takes 0.5 s to fade the title in
            Host.Frame(15);
            Assert.InRange(title.alpha, 0.3f, 0.7f);
            Host.Frame(20);
            Assert.Equal(1f, title.alpha);

            screen.UnShow();
            // Forty frames after UnShow, the title has faded out and onUnShow has fired, while the
            // group is still at 1. The further 25 frames pass the one-second disable time (65
            // frames in all), and the group then drops to 0 and stops blocking raycasts.
            Host.Frame(40);
            Assert.Equal((0f, 1f, 1), (title.alpha, group.alpha, hidden));
            Host.Frame(25);
            Assert.Equal((0f, false), (group.alpha, group.blocksRaycasts));

            // showing again cancels a pending disable
            screen.Show();
            Host.Frame(40);
            screen.UnShow();
            // UnShow is followed by Show only ten frames later, well inside the one-second wait.
            // After 120 frames the group and title are both back at 1.
            Host.Frame(10);
            screen.Show();
            Host.Frame(120);
            Assert.Equal((1f, 1f), (group.alpha, title.alpha));
        }
    }
}
