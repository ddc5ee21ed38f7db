/*
 * Checks with xUnit which types the class-constraint attributes accept. A ClassExtendsAttribute
 * filter applied to every type in the job assembly must yield exactly the five concrete job
 * subclasses, sorted by name. Both attribute kinds must turn away abstract types unless
 * AllowAbstract is set. They must also turn away the base type itself and any type lacking the
 * required interface.
 */
using System.Linq;
using tormenex.DoDoneSystem;
using tormenex.Essentials;
using tormenex.Util;
using Xunit;

namespace Tests
{
    public class AttributeTests : SceneTest
    {
        /// <summary>
        /// An abstract job subclass, so the extends constraint must refuse it until AllowAbstract
        /// is switched on.
        /// </summary>
        abstract class Pending : DoDoneJob { }
        /// <summary>
        /// Extends IResetable, so a type that implements only IResetable must fail a constraint
        /// that asks for this interface.
        /// </summary>
        interface IWider : IResetable { }

        [Fact]
        public void ClassExtendsOffersTheConcreteSubclasses()
        {
            // as a field's type dropdown lists them
            ClassExtendsAttribute constraint = new ClassExtendsAttribute(typeof(DoDoneJob));
            var offered = typeof(DoDoneJob).Assembly.GetTypes().Where(constraint.IsConstraintSatisfied)
                .Select(t => t.Name).OrderBy(n => n);
            Assert.Equal(new[] { "LoopDDJob", "SequenceDDJob", "SetVisualSettingDDJob", "TimerDDJob", "TransformTweenDDJob" }, offered);
        }

        [Fact]
        public void ConstraintsLeaveOutAbstractTypesTheBaseAndOtherInterfaces()
        {
            ClassExtendsAttribute extends = new ClassExtendsAttribute(typeof(DoDoneJob));
            Assert.False(extends.IsConstraintSatisfied(typeof(Pending)));
            extends.AllowAbstract = true;
            Assert.True(extends.IsConstraintSatisfied(typeof(Pending)));
            // AllowAbstract admits abstract subclasses but not the named base type itself; only
            // types derived from it qualify.
            Assert.False(extends.IsConstraintSatisfied(typeof(DoDoneJob)));

            // an inherited interface counts; a wider one or none matches nothing
            ClassImplementsAttribute resetable = new ClassImplementsAttribute(typeof(IResetable));
            Assert.True(resetable.IsConstraintSatisfied(typeof(TimerDDJob)));
            Assert.False(resetable.IsConstraintSatisfied(typeof(AttributeTests)));
            resetable.AllowAbstract = true;
            Assert.True(resetable.IsConstraintSatisfied(typeof(Entity)));
            Assert.False(new ClassImplementsAttribute(typeof(IWider)).IsConstraintSatisfied(typeof(TimerDDJob)));
            // With no interface given, the parameterless attribute matches nothing, not even a
            // type that implements IResetable.
            Assert.False(new ClassImplementsAttribute().IsConstraintSatisfied(typeof(TimerDDJob)));
        }
    }
}
