/*
 * Tests the job system in which a job starts with Do and a callback, advances as the test host
 * steps frames, and reports IsDoing until it calls back. The done field counts callbacks within
 * one test, since xUnit makes a fresh instance per test. The jobs list together with Doing shows
 * which sequence members are running as a string of indices. Timers, sequences, loops and tweens
 * are checked by frame counts. Key and trigger starters, and a job that applies a visual setting
 * of the current level, are driven through held input, 2D physics and a current level.
 */
using System.Collections.Generic;
using System.Linq;
using Hati.Essentials;
using Hati.Visuals;
using tormenex.DoDoneSystem;
using tormenex.EventSystem;
using tormenex.Essentials;
using tormenex.Visuals;
using UnityEngine;
using Xunit;
using Seq = tormenex.DoDoneSystem.SequenceDDJob;

namespace Tests
{
    public class DoDoneTests : SceneTest
    {
        // counts its runs, done at once
        class Count : DoDoneJob
        {
            /// <summary>
            /// Counts how often OnDo ran, which lets tests see repeats of a job that finishes at
            /// once.
            /// </summary>
            public int runs;
            protected override void OnDo() { runs++; }
            /// <summary>
            /// Finishing instantly lets loops and sequences show how they treat a job that is done
            /// inside its own Do.
            /// </summary>
            protected override bool DoneInstant() { return true; }
            protected override bool AllowOverWrite() { return false; }
        }

        /// <summary>
        /// Number of done callbacks received, used as the expected-count column in most assertions.
        /// </summary>
        int done;

        void OnDone(DoDoneJob job) { done++; }

        static T Make<T>() where T : Component
        {
            T job = null;
            // Components are created inside Host.Build so they exist as part of the host's scene
            // before frames run.
            Host.Build(() => job = new GameObject(typeof(T).Name).AddComponent<T>());
            return job;
        }

        // a frame has run, so a timer of 0.1 s takes 6 frames
        static List<DoDoneJob> Timers(params float[] waits)
        {
            List<DoDoneJob> timers = waits.Select(wait =>
            {
                TimerDDJob timer = Make<TimerDDJob>();
                timer.waitForSeconds = wait;
                return (DoDoneJob)timer;
            }).ToList();
            // A single frame is stepped once all timers exist, before any test starts them.
            Host.Frame();
            return timers;
        }

        List<DoDoneJob> jobs;

        string Doing()
        {
            // Concatenates the indices of running jobs; for example, "01" means jobs 0 and 1 are
            // both running.
            return string.Concat(Enumerable.Range(0, jobs.Count).Where(i => jobs[i].IsDoing()));
        }

        [Fact]
        public void KeyStartsAJobThatTheFramesFinish()
        {
            DoDoneJob timer = Timers(0.5f)[0];
            KeyCodeDDStarter starter = Make<KeyCodeDDStarter>();
            (starter.keyCode, starter.jobToStart) = (KeyCode.Space, timer);
            Host.Hold(KeyCode.Space);
            Host.Frame(30);
            // After 30 held frames the timer is still running, having started only after the key
            // was first read.
            Assert.True(timer.IsDoing());
            // held on, the key starts it only once
            Host.Frame(2);
            // Two more frames end it, and the still-held key does not start it again.
            Assert.False(timer.IsDoing());
        }

        [Fact]
        public void TriggerStartsItsJobForTaggedBodies()
        {
            Count onEnter = Make<Count>(), onExit = Make<Count>();
            TriggerDDStarter once = null;
            GameObject player = null;
            Host.Build(() =>
            {
                GameObject gate = new GameObject("gate");
                gate.AddComponent<BoxCollider2D>().isTrigger = true;
                once = gate.AddComponent<TriggerDDStarter>();
                (once.otherTag, once.allowMultipleTriggers, once.jobToStart) = ("Player", false, onEnter);
                TriggerDDStarter exit = gate.AddComponent<TriggerDDStarter>();
                (exit.otherTag, exit.fireOn, exit.jobToStart) = ("Player", TriggerDDStarter.FireOn.Exit, onExit);
                // an untagged body falls through first, the player after it
                foreach (float y in new[] { 2f, 4f })
                {
                    player = new GameObject("body");
                    player.transform.position = new Vector3(0, y, 0);
                    player.AddComponent<BoxCollider2D>();
                    Rigidbody2D body = player.AddComponent<Rigidbody2D>();
                    (body.gravityScale, body.velocity) = (0, new Vector2(0, -10));
                }
                // Only the second body, starting at y 4, is tagged Player; the untagged one
                // falling first must be ignored.
                player.tag = "Player";
            });
            Host.Frame(40);
            // Entry and exit each fired once, for the player only.
            Assert.Equal((1, 1), (onEnter.runs, onExit.runs));
            // the once-only start waits for a reset
            for (int pass = 2; pass <= 3; pass++)
            {
                if (pass == 3)
                    once.OnReset(false);
                player.transform.position = new Vector3(0, 4, 0);
                Host.Frame(45);
                // On pass 2 the exit count rises to 2 while entry stays at 1. On pass 3, after the
                // reset, both rise.
                Assert.Equal((pass - 1, pass), (onEnter.runs, onExit.runs));
            }
        }

        [Fact]
        public void TimerRefusesWhileBusyAndResetCancelsItsWait()
        {
            DoDoneJob timer = Timers(0.1f)[0];
            timer.Do(OnDone);
            // Do returns false while the timer is already running.
            Assert.False(timer.Do(OnDone));
            Host.Frame(3);
            timer.OnReset(true);
            timer.Do(OnDone);
            Host.Frame(5);
            // The second run has had 5 of its 6 frames, so it is still running. The first run, 8
            // frames old, never called back because the reset cancelled it.
            Assert.Equal((true, 0), (timer.IsDoing(), done));
        }

        SequenceDDJob Sequence(Seq.SequenceBehaviour behaviour, Seq.OAO_NextDoBehavior next, params float[] waits)
        {
            jobs = Timers(waits);
            SequenceDDJob sequence = Make<SequenceDDJob>();
            (sequence.jobs, sequence.sequenceBehaviour, sequence.oAO_NextDoBehavior) = (jobs, behaviour, next);
            return sequence;
        }

        // the jobs running at each 6-frame step until the sequence is done
        string Steps(SequenceDDJob sequence)
        {
            List<string> steps = new List<string>();
            // Records the running jobs before each 6-frame step, at most 10 times, stopping once
            // the sequence is done.
            for (int i = 0; i < 10 && sequence.IsDoing(); i++, Host.Frame(6))
                steps.Add(Doing());
            return string.Join(" ", steps);
        }

        [Fact]
        public void OneAfterOneRestartsOrPingPongs()
        {
            SequenceDDJob sequence = Sequence(Seq.SequenceBehaviour.OneAfterOne, Seq.OAO_NextDoBehavior.RestartAndNoInterrupt, 0.1f, 0.1f, 0.1f);
            sequence.Do(OnDone);
            Assert.False(sequence.Do(OnDone));
            // Each 0.1 s job runs alone in turn, and a second Do during the run is refused.
            Assert.Equal("0 1 2", Steps(sequence));
            sequence.Do(OnDone);
            // Restart mode begins again from job 0.
            Assert.Equal("0 1 2", Steps(sequence));

            sequence.oAO_NextDoBehavior = Seq.OAO_NextDoBehavior.PinpPongAndNoInterrupt;
            sequence.OnReset(true);
            // Ping-pong alternates direction on each Do, even after the reset.
            foreach (string steps in new[] { "0 1 2", "2 1 0", "0 1 2" })
            {
                sequence.Do(OnDone);
                Assert.Equal(steps, Steps(sequence));
            }
            // Two restart runs plus three ping-pong runs give 5 callbacks.
            Assert.Equal(5, done);
        }

        [Fact]
        public void PingPongWithInterruptTurnsBackAtTheRunningJob()
        {
            SequenceDDJob sequence = Sequence(Seq.SequenceBehaviour.OneAfterOne, Seq.OAO_NextDoBehavior.PinpPongWithInterrupt, 0.1f, 0.1f, 0.1f);
            sequence.Do(OnDone);
            // After 9 frames, job 0 has finished at frame 6 and job 1 has run for 3 frames.
            Host.Frame(9);
            // the interrupted run is done; the running job finishes, runs again, then those before it
            Assert.True(sequence.Do(OnDone));
            Assert.Equal(1, done);
            Host.Frame(3);
            // Job 1 finishes its remaining 3 frames, then the reversed run is job 1 again followed
            // by job 0, ending with the second callback.
            Assert.Equal(("1 0", 2), (Steps(sequence), done));
        }

        [Fact]
        public void AllTogetherIsDoneWhenAllAreDoneOrAtOnce()
        {
            SequenceDDJob sequence = Sequence(Seq.SequenceBehaviour.AllTogether, 0, 0.1f, 0.2f);
            sequence.Do(OnDone);
            // Both jobs run for the first step, then only the 0.2 s job, and a single callback
            // comes when it ends.
            Assert.Equal(("01 1", 1), (Steps(sequence), done));
            sequence.aTG_Mode = Seq.ATG_Mode.DoneInstant;
            sequence.Do(OnDone);
            // DoneInstant calls back straight away while both timers are still running.
            Assert.Equal((2, "01"), (done, Doing()));
            // a job done at once waits for those started after it
            sequence = Sequence(Seq.SequenceBehaviour.AllTogether, 0, 0.1f);
            jobs.Insert(0, Make<Count>());
            sequence.Do(OnDone);
            // The instantly finished Count at index 0 does not end the sequence. It waits for the
            // timer at index 1, giving the third callback.
            Assert.Equal(("1", 3), (Steps(sequence), done));
        }

        [Fact]
        public void LoopRunsItsJobLoopsTimesOnEveryDo()
        {
            LoopDDJob loop = Make<LoopDDJob>();
            (loop.doDoneJob, loop.loops) = (Timers(0.1f)[0], 3);
            for (int run = 1; run <= 2; run++)
            {
                loop.Do(OnDone);
                // Three loops of a 6-frame timer take 18 frames, so the loop is still running
                // after 17.
                Host.Frame(17);
                Assert.True(loop.IsDoing());
                Host.Frame();
                Assert.Equal(run, done);
            }
            // no loops is done at once
            loop.loops = 0;
            loop.Do(OnDone);
            // Zero loops calls back inside Do, giving the third callback.
            Assert.Equal(3, done);
            // forever, a job done at once runs once a frame
            Count count = Make<Count>();
            (loop.doDoneJob, loop.loops) = (count, -1);
            loop.Do(OnDone);
            Host.Frame(3);
            // With -1 the loop never ends. Count runs once in Do and once on each of 3 frames, 4
            // runs in all.
            Assert.Equal((4, true), (count.runs, loop.IsDoing()));
        }

        [Fact]
        public void TransformTweenPingPongsOrResets()
        {
            TransformTweenDDJob tween = Make<TransformTweenDDJob>();
            tween.transform.localPosition = new Vector3(5, 5, 0);
            (tween.tweenDuration, tween.posTo, tween.rotTo) = (0.5f, new Vector3(2, 0, 0), new Vector3(0, 0, 90));
            tween.Do(OnDone);
            // it starts from its from pose
            Assert.Equal(Vector3.zero, tween.transform.localPosition);
            Host.Frame(15);
            // Half of the 0.5 s tween (15 of 30 frames) puts x halfway, at 1, with no callback
            // yet.
            Assert.Equal((0, new Vector3(1, 0, 0)), (done, tween.transform.localPosition));
            Host.Frame(15);
            Assert.Equal((1, new Vector3(2, 0, 0)), (done, tween.transform.localPosition));
            Assert.Equal(90, tween.transform.localEulerAngles.z, 3);
            // The next Do plays back from the to pose to the from pose.
            tween.Do(OnDone);
            Host.Frame(30);
            Assert.Equal((2, Vector3.zero), (done, tween.transform.localPosition));
            Assert.Equal(0, tween.transform.localEulerAngles.z, 3);

            // reset, it starts again from its from pose; in Reset mode each Do rewinds first
            tween.OnReset(true);
            tween.nextDoBehaviour = TransformTweenDDJob.NextDoBehaviour.Reset;
            for (int run = 3; run <= 4; run++)
            {
                tween.transform.localPosition = new Vector3(5, 5, 0);
                tween.Do(OnDone);
                Assert.Equal(Vector3.zero, tween.transform.localPosition);
                Host.Frame(30);
                Assert.Equal((run, new Vector3(2, 0, 0)), (done, tween.transform.localPosition));
            }
        }

        [Fact]
        public void SetVisualSettingAppliesASettingOfTheCurrentLevelByTag()
        {
            // The ambient light setter sits on the same object as the event manager that delivers
            // the setting's event.
            Host.Build(() => new GameObject("events").AddComponent<EventManager>().gameObject.AddComponent<AmbientLightSetter>());
            HatiLevel level = ScriptableObject.CreateInstance<HatiLevel>();
            HatiVisualSetting night = ScriptableObject.CreateInstance<HatiVisualSetting>();
            night.ambientLightSetterEvent.ambientColor = Color.blue;
            // Files the night setting under the tag "night" in the current level's catalog.
            level.visualSettingCatalog.visualSettings["night"] = new VisualSettingCatalog.VisualSettingArray { settings = new[] { night } };
            level.SetAsCurrentLevel();
            SetVisualSettingDDJob job = Make<SetVisualSettingDDJob>();
            (job.singleTag, job.applySettingInstant) = ("night", true);
            job.Do(OnDone);
            // With applySettingInstant, the ambient light is blue as soon as Do returns.
            Assert.Equal((1, Color.blue), (done, RenderSettings.ambientLight));

            RenderSettings.ambientLight = Color.black;
            (job.mode, job.singleTag, job.multiTag) = (SetVisualSettingDDJob.Mode.MULTI, "", new[] { "night" });
            job.Do(OnDone);
            Assert.Equal((2, Color.blue), (done, RenderSettings.ambientLight));
        }
    }
}
