// Stand-in for Advanced Inspector's attributes (AdvancedInspector): Inspect shows a field or a
// method (as a button) in the inspector, Group puts members under a named group. Inspector-only,
// so they keep nothing. Written from the project's callers and the documented API.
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
        }
    }
}
