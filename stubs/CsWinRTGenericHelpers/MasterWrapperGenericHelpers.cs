// Stand-in for the generic helper classes that the CsWinRT source generator emits on Windows into
// WinRT.MasterWrapperGenericHelpers (MasterWrapper/src/WinRT/MasterWrapperGenericHelpers/GlobalVtableLookup.cs
// reads their Initialized members). The generator does not emit them off Windows, where no Windows
// Runtime caller ever asks for these vtables; each class here only answers that it is ready, so
// the module initializer runs. MasterWrapper.csproj compiles this file off Windows only.

namespace WinRT.MasterWrapperGenericHelpers
{
    internal static class IDictionary_string_string { internal static readonly bool Initialized = true; }

    internal static class IEnumerable_System_Collections_Generic_IEnumerable_char_ { internal static readonly bool Initialized = true; }

    internal static class IEnumerable_System_Collections_Generic_IEnumerable_object_ { internal static readonly bool Initialized = true; }

    internal static class IEnumerable_System_Collections_Generic_KeyValuePair_string__string_ { internal static readonly bool Initialized = true; }

    internal static class IEnumerable_System_Collections_IEnumerable { internal static readonly bool Initialized = true; }

    internal static class IEnumerable_char { internal static readonly bool Initialized = true; }

    internal static class IEnumerable_object { internal static readonly bool Initialized = true; }

    internal static class IEnumerable_string { internal static readonly bool Initialized = true; }

    internal static class IEnumerator_System_Collections_Generic_IEnumerable_char_ { internal static readonly bool Initialized = true; }

    internal static class IEnumerator_System_Collections_Generic_IEnumerable_object_ { internal static readonly bool Initialized = true; }

    internal static class IEnumerator_System_Collections_Generic_KeyValuePair_string__string_ { internal static readonly bool Initialized = true; }

    internal static class IEnumerator_System_Collections_IEnumerable { internal static readonly bool Initialized = true; }

    internal static class IEnumerator_object { internal static readonly bool Initialized = true; }

    internal static class IEnumerator_string { internal static readonly bool Initialized = true; }

    internal static class IList_System_Collections_Generic_KeyValuePair_string__string_ { internal static readonly bool Initialized = true; }

    internal static class IList_string { internal static readonly bool Initialized = true; }

    internal static class IReadOnlyDictionary_string_string { internal static readonly bool Initialized = true; }

    internal static class IReadOnlyList_System_Collections_Generic_IEnumerable_char_ { internal static readonly bool Initialized = true; }

    internal static class IReadOnlyList_System_Collections_Generic_IEnumerable_object_ { internal static readonly bool Initialized = true; }

    internal static class IReadOnlyList_System_Collections_Generic_KeyValuePair_string__string_ { internal static readonly bool Initialized = true; }

    internal static class IReadOnlyList_System_Collections_IEnumerable { internal static readonly bool Initialized = true; }

    internal static class IReadOnlyList_object { internal static readonly bool Initialized = true; }

    internal static class IReadOnlyList_string { internal static readonly bool Initialized = true; }

    internal static class KeyValuePair_string_string { internal static readonly bool Initialized = true; }
}
