// Stand-in for Quest.Shared (the maker's shared library): the code-annotation attributes.
using System;

namespace Quest.Shared
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NotNullAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }
}
