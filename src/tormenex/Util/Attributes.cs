using System;
using System.Reflection;
using UnityEngine;


namespace tormenex.Util
{
    // The Type/Subclass selector attributes
    
    /// <summary>
    /// Abstract Type-(Sub)Class selector attribute
    /// </summary>
    public abstract class ClassTypeConstraintAttribute : PropertyAttribute
    {
        /// <summary>
        /// Dropdown grouping, flat by namespace by default.
        /// </summary>
        private ClassGrouping _grouping = ClassGrouping.ByNamespaceFlat;

        /// <summary>
        /// Gets or sets the grouping of the class selection dropdown
        /// </summary>
        public ClassGrouping Grouping
        {
            get { return this._grouping; }
            set { this._grouping = value; }
        }

        private bool _allowAbstract = false;

        /// <summary>
        /// If set, displays abstract types
        /// Default value: <c>false</c>
        /// </summary>
        public bool AllowAbstract
        {
            get { return this._allowAbstract; }
            set { this._allowAbstract = value; }
        }

        /// <summary>
        /// Checks whether the constraint is satisfied for the specified Type.
        /// </summary>
        public virtual bool IsConstraintSatisfied(Type type)
        {
            // Abstract types pass only when allowed.
            return this.AllowAbstract || !type.IsAbstract;
        }
    }

    /// <summary>
    /// Displays all assignable types (to a base Type) in a dropdown list
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class ClassExtendsAttribute : ClassTypeConstraintAttribute
    {
        /// <summary>
        /// Creates a new ClassExtendsAttribute which defaults to a System.Object extends.
        /// All types are assignable to System.Object allowing the user to specify all classes from the Inspector.
        /// </summary>
        public ClassExtendsAttribute() : this(typeof(System.Object)) { }

        /// <summary>
        /// Creates a new ClassExtendsAttribute specifying the base Type.
        /// </summary>
        /// <param name="baseType">The base type.</param>
        public ClassExtendsAttribute(Type baseType)
        {
            this.BaseType = baseType;
        }

        /// <summary>
        /// Specifies the base type.
        /// </summary>
        public Type BaseType { get; private set; }

        /// <summary>
        /// Determines whether the type is assignable to the BaseType.
        /// </summary>
        /// <returns>
        /// 	<c>True</c> if the type is assignable to the BaseType; otherwise, <c>False</c>.
        /// </returns>
        public override bool IsConstraintSatisfied(Type type)
        {
            // The base type itself is left out; only types derived from or implementing it count.
            return base.IsConstraintSatisfied(type) && this.BaseType.IsAssignableFrom(type) && type != this.BaseType;
        }
    }

    /// <summary>
    /// Displays all types that implement a specified interface
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class ClassImplementsAttribute : ClassTypeConstraintAttribute
    {
        /// <summary>
        /// Displays all types that implement a specified interface.
        /// </summary>
        public ClassImplementsAttribute() : this(null) { }

        public ClassImplementsAttribute(Type interfaceType)
        {
            this.InterfaceType = interfaceType;
        }

        public Type InterfaceType { get; private set; }

        public override bool IsConstraintSatisfied(Type type)
        {
            if (base.IsConstraintSatisfied(type))
            {
                Type[] interfaces = type.GetInterfaces();
                for (int i = 0; i < interfaces.Length; i++)
                {
                    // Matches only an exact interface; with no interface type set, none match.
                    if (interfaces[i] == this.InterfaceType)
                        return true;
                }
            }
            return false;
        }
    }
}
