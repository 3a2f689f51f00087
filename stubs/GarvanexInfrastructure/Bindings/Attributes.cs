// Stand-in for the maker's view-model library: the attributes the program's view models and
// step enums carry.
using System;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>Names the view that shows an enum value (a wizard step).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ViewAttribute : Attribute
    {
        public ViewAttribute(Type viewType)
        {
            ViewType = viewType;
        }

        public Type ViewType { get; }
    }

    /// <summary>
    /// false: the property has no notifying setter and reaches the views through UpdateState.
    /// Only a mark: UpdateState announces every property that changed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotifyPropertyChangedAttribute : Attribute
    {
        public NotifyPropertyChangedAttribute(bool notify)
        {
        }
    }

    /// <summary>The field takes part in ResetChanges/GetHasChanges.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TrackChangesAttribute : Attribute
    {
    }
}

namespace Garvanex.Infrastructure.Annotations
{
    [AttributeUsage(AttributeTargets.All)]
    public class UsedImplicitlyAttribute : Attribute
    {
    }
}
