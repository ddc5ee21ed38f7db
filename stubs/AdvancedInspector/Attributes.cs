// Stand-in for Advanced Inspector's attributes (AdvancedInspector): Inspect shows a field or a
// method (as a button) in the inspector, Group puts members under a named group. Inspector-only,
// so they only carry their arguments. Written from the project's callers and the documented API.
using System;

namespace AdvancedInspector
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class InspectAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class GroupAttribute : Attribute
    {
        public GroupAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
