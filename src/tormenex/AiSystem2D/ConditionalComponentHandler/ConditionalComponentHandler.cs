/*
 * Steps through an ordered list of conditions. Each frame only the current condition is tested,
 * and when it holds, exactly its listed components are switched on among allComponents and the
 * handler moves on to the next condition. After the last condition it either stops or wraps to the
 * first. Each condition receives its target in OnReset, which Awake calls. The concrete conditions
 * compare distance, x position or health against fixed thresholds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using tormenex.Essentials;
using System.Linq;
using tormenex.WeaponSystem2D;

namespace tormenex.AiSystem2D.ConditionalComponentHandler
{
    public abstract class Condition : MonoBehaviour
    {
        /// <summary>
        /// Components enabled when this condition passes. Entries that are not also in the
        /// handler's allComponents are left untouched.
        /// </summary>
        public List<MonoBehaviour> toActivate;
        protected GameObject target;

        /// <summary>
        /// Tested once per frame while this condition is the current one.
        /// </summary>
        public abstract bool CheckCondition();

        public virtual void SetTarget(GameObject target)
        {
            this.target = target;
        }
    }

    public class ConditionalComponentHandler : Entity
    {
        public GameObject target;
        public BehaiviourAfterLeast behaiviourAfterLeast;
        public List<MonoBehaviour> allComponents;
        public List<Condition> conditions;

        private int currentCondition;

        public override void OnReset(bool immediately)
        {
            currentCondition = 0;
            for(int a=0;a< conditions.Count; a++)
            {
                // A condition whose handler has no target aims at the handler's own game object.
                conditions[a].SetTarget(target != null ? target : gameObject);
            }
        }

        private void Update()
        {
            // Reached after the last condition has passed. STOP leaves the last activation in
            // place, while CYCLE restarts the test at the first condition in the same frame.
            if(currentCondition >= conditions.Count)
            {
                if(behaiviourAfterLeast == BehaiviourAfterLeast.STOP)
                {
                    return;
                }
                else if(behaiviourAfterLeast == BehaiviourAfterLeast.CYCLE)
                {
                    currentCondition = 0;
                }
            }

            // At most one condition can pass per frame, so two conditions that are already true
            // advance over two frames.
            if (conditions[currentCondition].CheckCondition())
            {
                ActivateComponents(conditions[currentCondition].toActivate);
                currentCondition++;
            }
        }

        private void Awake()
        {
            OnReset(true);
        }

        /// <summary>
        /// Enables every listed component and disables every other component in allComponents. For
        /// example, with allComponents [A, B, C] and the list [B], A is disabled, B enabled and C
        /// disabled.
        /// </summary>
        private void ActivateComponents(List<MonoBehaviour> components)
        {
            for(int a=0;a<allComponents.Count; a++)
            {
                if (components.Contains(allComponents[a]))
                {
                    allComponents[a].enabled = true;
                }
                else
                {
                    allComponents[a].enabled = false;
                }
            }
        }

        public enum BehaiviourAfterLeast
        {
            STOP,
            CYCLE
        }
    }

    public class DistanceCondition : tormenex.AiSystem2D.ConditionalComponentHandler.Condition
    {
        /// <summary>
        /// The threshold is private and not serialized, so it stays at 5 and cannot be set in the
        /// Inspector.
        /// </summary>
        private float distance = 5.0f;
        /// <summary>
        /// Inside this class, Condition names the nested enum, not the base class.
        /// </summary>
        public Condition condition;

        public override bool CheckCondition()
        {
            // A distance of exactly 5 satisfies neither mode, so it returns false.
            if (condition == Condition.Smaller)
            {
                if (Vector3.Distance(target.transform.position, transform.position) < distance)
                {
                    return true;
                }
            }
            else
            {
                if (Vector3.Distance(target.transform.position, transform.position) > distance)
                {
                    return true;
                }
            }

            return false;
        }

        public enum Condition
        {
            Smaller,
            Bigger
        }
    }

    public class FrontBehindCondition : Condition
    {
        public Mode mode;
        /// <summary>
        /// A fixed 5-unit offset along x, and not serialized.
        /// </summary>
        private float xDistance = 5.0f;

        public override bool CheckCondition()
        {
            if(mode == Mode.Ahead)
            {
                // Ahead holds when the target is more than 5 units to the right. For example, self
                // at x 0 and target at x 6 gives true.
                if (transform.position.x + xDistance < target.transform.position.x)
                {
                    return true;
                }
            }
            else
            {
                // Behind holds when the target is left of self x + 5, so a target at x 3 counts as
                // behind. Equality gives false.
                if (transform.position.x + xDistance > target.transform.position.x)
                {
                    return true;
                }
            }

            return false;
        }

        public enum Mode
        {
            Ahead,
            Behind
        }
    }

    public class HealthLowerThanCondition : tormenex.AiSystem2D.ConditionalComponentHandler.Condition
    {
        public HealthOf healthOf;
        public Condition condition;

        /// <summary>
        /// A fixed threshold of 50, compared strictly in both modes.
        /// </summary>
        private float health = 50.0f;
        private IHasHealth healthObject;

        public override bool CheckCondition()
        {
            if (condition == Condition.Smaller)
            {
                if (healthObject.GetHealth() < health)
                {
                    return true;
                }
            }
            else
            {
                if (healthObject.GetHealth() > health)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Own ignores the target passed in and reads health from this object.
        /// </summary>
        public override void SetTarget(GameObject target)
        {
            if (healthOf == HealthOf.Own)
            {
                base.SetTarget(gameObject);
            }
            else
            {
                base.SetTarget(target);
            }

            // GetComponent accepts the interface type, so any component implementing IHasHealth on
            // the target is used.
            healthObject = this.target.GetComponent<IHasHealth>();

            if(healthObject == null)
            {
                Debug.LogError("Target has no 'IHasHealth'!");
            }
        }

        public enum Condition
        {
            Smaller,
            Bigger
        }

        public enum HealthOf
        {
            Own,
            Target
        }
    }
}
