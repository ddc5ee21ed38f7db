/*
 * Tests the conditional AI handler by building one AI that carries three empty Mode behaviours,
 * plus a target, and giving the AI conditions whose toActivate each lists one mode. Each test then
 * moves the target along x one frame at a time and reads the enabled flags as a digit string.
 * Build must run first: it fills handler, self, target and modes, which Condition, Step and
 * Enabled all read, and it already runs one frame with the target in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotix.Essentials.Enemies;
using tormenex.AiSystem2D.ConditionalComponentHandler;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AiTests : SceneTest
    {
        /// <summary>
        /// Does nothing; only its enabled flag is read, through Enabled.
        /// </summary>
        class Mode : MonoBehaviour
        {
        }

        ConditionalComponentHandler handler;
        SimpleEnemy self, target;
        MonoBehaviour[] modes;

        /// <summary>
        /// A condition on the AI that enables modes[mode] alone.
        /// </summary>
        T Condition<T>(int mode) where T : Condition
        {
            // Reads modes, so call it only from Build's callback after modes is filled; conditions
            // are appended in call order.
            T condition = handler.gameObject.AddComponent<T>();
            condition.toActivate = new List<MonoBehaviour> { modes[mode] };
            handler.conditions.Add(condition);
            return condition;
        }

        /// <summary>
        /// An AI at the origin with three modes, its target at x; both have 100 health.
        /// </summary>
        void Build(ConditionalComponentHandler.BehaiviourAfterLeast after, float x, Action conditions)
        {
            Host.Build(() =>
            {
                GameObject ai = new GameObject("ai");
                self = ai.AddComponent<SimpleEnemy>();
                self.maxHealth = 100;
                // The modes and the handler sit on the same object as self, so each condition's
                // toActivate points at the AI's own components.
                modes = new MonoBehaviour[] { ai.AddComponent<Mode>(), ai.AddComponent<Mode>(), ai.AddComponent<Mode>() };
                handler = ai.AddComponent<ConditionalComponentHandler>();
                handler.behaiviourAfterLeast = after;
                handler.allComponents.AddRange(modes);
                target = new GameObject("target").AddComponent<SimpleEnemy>();
                target.maxHealth = 100;
                handler.target = target.gameObject;
                conditions();
            });
            Step(x);
        }

        void Step(float x)
        {
            // Set before the frame, so that frame sees the new position.
            target.transform.position = new Vector3(x, 0, 0);
            Host.Frame(1);
        }

        string Enabled()
        {
            // One digit per mode in creation order, 1 for enabled; only modes[0] on gives "100".
            return string.Concat(modes.Select(m => m.enabled ? "1" : "0"));
        }

        [Fact]
        public void ConditionsEnableTheirComponentsInTurnAndStop()
        {
            Build(ConditionalComponentHandler.BehaiviourAfterLeast.STOP, 20, () =>
            {
                // nearer than 5, more than 5 ahead, own health below 50
                Condition<DistanceCondition>(0);
                Condition<FrontBehindCondition>(1);
                Condition<HealthLowerThanCondition>(2);
            });
            Assert.Equal("111", Enabled());
            Step(3);
            Assert.Equal("100", Enabled());
            Step(8);
            Assert.Equal("010", Enabled());
            Step(8);
            Assert.Equal("010", Enabled());
            // The two steps to 8 around this damage differ only in it, so the switch to "001"
            // follows from self's health.
            self.OnDamage(60);
            Step(8);
            Assert.Equal("001", Enabled());
            Step(3);
            Assert.Equal("001", Enabled());
        }

        [Fact]
        public void OppositeModesPassOneStepAFrameAndCycle()
        {
            Build(ConditionalComponentHandler.BehaiviourAfterLeast.CYCLE, 3, () =>
            {
                // farther than 5, not more than 5 ahead, the target's health above 50
                Condition<DistanceCondition>(0).condition = DistanceCondition.Condition.Bigger;
                Condition<FrontBehindCondition>(1).mode = FrontBehindCondition.Mode.Behind;
                HealthLowerThanCondition health = Condition<HealthLowerThanCondition>(2);
                health.healthOf = HealthLowerThanCondition.HealthOf.Target;
                health.condition = HealthLowerThanCondition.Condition.Bigger;
            });
            // Damage to self comes before any step, yet the third condition here reads the
            // target's health, which the test never changes.
            self.OnDamage(60);
            Assert.Equal("111", Enabled());
            Step(8);
            Assert.Equal("100", Enabled());
            Step(8);
            Assert.Equal("100", Enabled());
            // Each frame at -8 passes the single enabled mode on by one, and under CYCLE it goes
            // from the last mode back to the first.
            Step(-8);
            Assert.Equal("010", Enabled());
            Step(-8);
            Assert.Equal("001", Enabled());
            Step(-8);
            Assert.Equal("100", Enabled());
        }
    }
}
