/*
 * Maps a fixed set of closed .NET types, recognised by the exact text of Type.ToString(), to the
 * COM interface entries and the Windows Runtime class names used when those objects are handed to
 * native code. A module initializer passes the two lookups to ComWrappersSupport as callbacks,
 * once, when the module is first used. LookupVtableEntries finds the branch for the type's name.
 * It then reads the Initialized member of a group of helper types and returns an array that pairs
 * each interface IID with its vtable pointer. LookupRuntimeClassName recognises the same type
 * names and returns a Windows Runtime interface name as text. Both return null for any type they
 * do not list.
 */
namespace WinRT.MasterWrapperGenericHelpers
{
    /// <summary>
    /// A helper type to configure vtable lookups.
    /// </summary>
    internal static class GlobalVtableLookup
    {
        /// <summary>
        /// Module initializer to configure the vtable lookups.
        /// </summary>
        [global::System.Runtime.CompilerServices.ModuleInitializer]
        internal static void InitializeGlobalVtableLookup()
        {
            // The method group becomes a delegate that takes a Type and returns an entry array.
            // Nothing is looked up here; each type is looked up only when that delegate is
            // invoked.
            ComWrappersSupport.RegisterTypeComInterfaceEntriesLookup(LookupVtableEntries);
            // This is registered in the same initializer as the entry lookup, so both callbacks
            // become available together. For every type the entry lookup recognises, this lookup
            // also has a name.
            ComWrappersSupport.RegisterTypeRuntimeClassNameLookup(LookupRuntimeClassName);
        }

        /// <summary>
        /// Gets the COM interface entries for a specified type.
        /// </summary>
        /// <param name="type">The input type.</param>
        /// <returns>The COM interface entries for <paramref name="type"/>, if found.</returns>
        private static global::System.Runtime.InteropServices.ComWrappers.ComInterfaceEntry[] LookupVtableEntries(Type type)
        {
            // Matching uses this text. It has the namespace-qualified name, the generic arity
            // after a backtick, the type arguments in square brackets and nested types joined with
            // '+', and no assembly names. For example, typeof(List<string>) gives
            // "System.Collections.Generic.List`1[System.String]". A null type throws here, before
            // any comparison is made.
            string typeName = type.ToString();
            // String == is an ordinal, case-sensitive comparison, so only this exact closed type
            // matches. A subclass, or ReadOnlyDictionary<string, object>, has different text and
            // falls through to later checks. The checks run from top to bottom, but no name
            // appears in more than one branch, so the order of the branches does not change any
            // result.
            if (typeName == "System.Collections.ObjectModel.ReadOnlyDictionary`2[System.String,System.String]")
            {
                // Each discarded read of Initialized is there only for its side effect. Accessing
                // a static member makes the runtime run that type's static initialization first,
                // so these helpers are set up before the entries that use them are returned. The
                // value read is thrown away.
                _ = IDictionary_string_string.Initialized;
                _ = IReadOnlyDictionary_string_string.Initialized;
                _ = KeyValuePair_string_string.Initialized;
                _ = IEnumerable_System_Collections_Generic_KeyValuePair_string__string_.Initialized;
                // The object helper is read here because one of the returned entries is
                // IEnumerable<object>. The same helper is read in most branches of this method.
                _ = IEnumerable_object.Initialized;
                // Returns five entries: IDictionary<string,string>,
                // IReadOnlyDictionary<string,string>, IEnumerable<KeyValuePair<string,string>>,
                // IEnumerable<object> and the non-generic IEnumerable. The collection expression
                // builds a new array on each call, so no caller shares an array with another
                // caller.
                return [
                    new()
                    {
                        // Each entry pairs the IID from one ABI helper type with the
                        // AbiToProjectionVftablePtr from that same helper type. This keeps the
                        // interface identifier and its function table describing the same
                        // interface. Any new entry should take both values from one helper.
                        IID = ABI.System.Collections.Generic.IDictionaryMethods<string, string>.IID,
                        Vtable = ABI.System.Collections.Generic.IDictionaryMethods<string, string>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyDictionaryMethods<string, string>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyDictionaryMethods<string, string>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IEnumerableMethods.IID,
                        Vtable = ABI.System.Collections.IEnumerableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // ReadOnlyCollection<string> and List<string> share this branch and get identical
            // results. Tracing typeof(List<string>): its text is the second operand of this check,
            // so the twelve helper reads below run and 13 entries are returned.
            if (typeName == "System.Collections.ObjectModel.ReadOnlyCollection`1[System.String]" || typeName == "System.Collections.Generic.List`1[System.String]")
            {
                // Twelve helpers are read here. They are the same twelve, in the same order, as in
                // the ImmutableList<string> branch further down.
                _ = IList_string.Initialized;
                _ = IReadOnlyList_string.Initialized;
                _ = IEnumerable_char.Initialized;
                _ = IReadOnlyList_System_Collections_Generic_IEnumerable_char_.Initialized;
                _ = IEnumerable_object.Initialized;
                _ = IReadOnlyList_System_Collections_Generic_IEnumerable_object_.Initialized;
                _ = IReadOnlyList_System_Collections_IEnumerable.Initialized;
                _ = IReadOnlyList_object.Initialized;
                _ = IEnumerable_string.Initialized;
                _ = IEnumerable_System_Collections_Generic_IEnumerable_char_.Initialized;
                _ = IEnumerable_System_Collections_Generic_IEnumerable_object_.Initialized;
                _ = IEnumerable_System_Collections_IEnumerable.Initialized;
                // Returns thirteen entries. They are the list, read-only list and enumerable
                // interfaces over string, then the read-only list and enumerable interfaces over
                // IEnumerable<char>, IEnumerable<object>, IEnumerable and object, and finally the
                // non-generic IList and IEnumerable.
                return [
                    new()
                    {
                        // In this branch the generic IList<string> is first and the non-generic
                        // IList is twelfth. The ImmutableList<string> branch returns the same
                        // interfaces but puts the non-generic IList second.
                        IID = ABI.System.Collections.Generic.IListMethods<string>.IID,
                        Vtable = ABI.System.Collections.Generic.IListMethods<string>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<string>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<string>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<char>>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<char>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<object>>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<object>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.IEnumerable>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.IEnumerable>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<string>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<string>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.IEnumerable<char>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.IEnumerable<char>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.IEnumerable<object>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.IEnumerable<object>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.IEnumerable>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.IEnumerable>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IListMethods.IID,
                        Vtable = ABI.System.Collections.IListMethods.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IEnumerableMethods.IID,
                        Vtable = ABI.System.Collections.IEnumerableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // This branch and every other ToAbiEnumeratorAdapter branch return enumerator entries
            // followed by a final IDisposable entry. None of them returns a collection interface.
            if (typeName == "ABI.System.Collections.Generic.ToAbiEnumeratorAdapter`1[System.Object]")
            {
                // Only the object enumerator helper is read, matching the single generic entry
                // that follows.
                _ = IEnumerator_object.Initialized;
                // Returns two entries: IEnumerator<object> and then IDisposable.
                // LookupRuntimeClassName names this type IIterator`1<Object>.
                return [
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumeratorMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumeratorMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.IDisposableMethods.IID,
                        Vtable = ABI.System.IDisposableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // The '+' in this name marks a nested type used as the element type of an
            // ImmutableList. No entry here is typed over that element type itself. The list is
            // exposed only through object-typed and non-generic interfaces.
            if (typeName == "System.Collections.Immutable.ImmutableList`1[MasterPackager.AppDeployToolkit.V4.RemoveMsiUsingProductNameScript+RemoveMsiUsingProductNameFiltersEditingMode]")
            {
                // Only the two object-based helpers are read, one for each generic entry returned.
                _ = IReadOnlyList_object.Initialized;
                _ = IEnumerable_object.Initialized;
                // The non-generic IList comes first here. The ReadOnlyCollection branch for the
                // same element type puts IReadOnlyList<object> first. LookupRuntimeClassName also
                // names the two types differently: IBindableVector for this one and
                // IVectorView`1<Object> for the ReadOnlyCollection.
                return [
                    new()
                    {
                        IID = ABI.System.Collections.IListMethods.IID,
                        Vtable = ABI.System.Collections.IListMethods.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IEnumerableMethods.IID,
                        Vtable = ABI.System.Collections.IEnumerableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // Returns the same thirteen interfaces as the List<string> branch, but in a separate
            // branch because the order differs: the non-generic IList is second here instead of
            // twelfth.
            if (typeName == "System.Collections.Immutable.ImmutableList`1[System.String]")
            {
                // These are the same twelve helper reads as in the List<string> and
                // ReadOnlyCollection<string> branch.
                _ = IList_string.Initialized;
                _ = IReadOnlyList_string.Initialized;
                _ = IEnumerable_char.Initialized;
                _ = IReadOnlyList_System_Collections_Generic_IEnumerable_char_.Initialized;
                _ = IEnumerable_object.Initialized;
                _ = IReadOnlyList_System_Collections_Generic_IEnumerable_object_.Initialized;
                _ = IReadOnlyList_System_Collections_IEnumerable.Initialized;
                _ = IReadOnlyList_object.Initialized;
                _ = IEnumerable_string.Initialized;
                _ = IEnumerable_System_Collections_Generic_IEnumerable_char_.Initialized;
                _ = IEnumerable_System_Collections_Generic_IEnumerable_object_.Initialized;
                _ = IEnumerable_System_Collections_IEnumerable.Initialized;
                // The generic IList<string> is still the first entry, which is why
                // LookupRuntimeClassName gives this type the same IVector`1<String> name as
                // List<string>.
                return [
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IListMethods<string>.IID,
                        Vtable = ABI.System.Collections.Generic.IListMethods<string>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IListMethods.IID,
                        Vtable = ABI.System.Collections.IListMethods.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<string>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<string>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<char>>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<char>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<object>>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.Generic.IEnumerable<object>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.IEnumerable>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.IEnumerable>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<string>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<string>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.IEnumerable<char>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.IEnumerable<char>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.IEnumerable<object>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.IEnumerable<object>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.IEnumerable>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.IEnumerable>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IEnumerableMethods.IID,
                        Vtable = ABI.System.Collections.IEnumerableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // Six string-keyed maps share this branch: a ConstantSplittableMap, a
            // ReadOnlyDictionary and a Dictionary, each with either the snippet type or the
            // shared-size-group type as the value. None of them gets a dictionary or key-value
            // entry, only enumeration over object.
            if (typeName == "ABI.System.Collections.Generic.ConstantSplittableMap`2[System.String,MasterPackager.WinUI.Commons.Helpers.ColumnSharedSizeGroup]" ||
                typeName == "System.Collections.ObjectModel.ReadOnlyDictionary`2[System.String,MasterWrapper.Snippets.Snippet]" ||
                typeName == "System.Collections.ObjectModel.ReadOnlyDictionary`2[System.String,MasterPackager.WinUI.Commons.Helpers.ColumnSharedSizeGroup]" ||
                typeName == "System.Collections.Generic.Dictionary`2[System.String,MasterWrapper.Snippets.Snippet]" ||
                typeName == "System.Collections.Generic.Dictionary`2[System.String,MasterPackager.WinUI.Commons.Helpers.ColumnSharedSizeGroup]" ||
                typeName == "ABI.System.Collections.Generic.ConstantSplittableMap`2[System.String,MasterWrapper.Snippets.Snippet]")
            {
                // Only the IEnumerable<object> helper is read, matching the single generic entry
                // returned.
                _ = IEnumerable_object.Initialized;
                // Returns two entries: IEnumerable<object> and the non-generic IEnumerable.
                // LookupRuntimeClassName reports IIterable`1<Object> for all six of these maps.
                return [
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IEnumerableMethods.IID,
                        Vtable = ABI.System.Collections.IEnumerableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // Enumerator adapter whose element type is IEnumerable<char>, the form a string takes
            // as a sequence of characters.
            if (typeName == "ABI.System.Collections.Generic.ToAbiEnumeratorAdapter`1[System.Collections.Generic.IEnumerable`1[System.Char]]")
            {
                // The IEnumerable<char> helper is read alongside the two enumerator helpers,
                // although none of the entries below is for IEnumerable<char> itself.
                _ = IEnumerable_char.Initialized;
                _ = IEnumerator_System_Collections_Generic_IEnumerable_char_.Initialized;
                _ = IEnumerator_System_Collections_IEnumerable.Initialized;
                // Returns three entries: IEnumerator<IEnumerable<char>>, IEnumerator<IEnumerable>
                // and IDisposable.
                return [
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.Generic.IEnumerable<char>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.Generic.IEnumerable<char>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.IEnumerable>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.IEnumerable>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.IDisposableMethods.IID,
                        Vtable = ABI.System.IDisposableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // ReadOnlySet<string> gets only enumerable interfaces. It has no set, list or
            // dictionary entries.
            if (typeName == "System.Collections.ObjectModel.ReadOnlySet`1[System.String]")
            {
                // Six helpers are read but only five generic entries follow. The IEnumerable<char>
                // helper is read without a matching entry, as in the IEnumerable<char> enumerator
                // branch.
                _ = IEnumerable_string.Initialized;
                _ = IEnumerable_char.Initialized;
                _ = IEnumerable_System_Collections_Generic_IEnumerable_char_.Initialized;
                _ = IEnumerable_object.Initialized;
                _ = IEnumerable_System_Collections_Generic_IEnumerable_object_.Initialized;
                _ = IEnumerable_System_Collections_IEnumerable.Initialized;
                // Returns six entries: IEnumerable over string, IEnumerable<char>,
                // IEnumerable<object>, IEnumerable and object, and then the non-generic
                // IEnumerable.
                return [
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<string>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<string>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.IEnumerable<char>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.IEnumerable<char>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.IEnumerable<object>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.IEnumerable<object>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.IEnumerable>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.IEnumerable>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IEnumerableMethods.IID,
                        Vtable = ABI.System.Collections.IEnumerableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // Task<Task> reads no helpers and returns a single IDisposable entry.
            // LookupRuntimeClassName names it IClosable.
            if (typeName == "System.Threading.Tasks.Task`1[System.Threading.Tasks.Task]")
            {
                return [
                    new()
                    {
                        IID = ABI.System.IDisposableMethods.IID,
                        Vtable = ABI.System.IDisposableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // A KeyValuePair<string,string> gets only the key-value pair interface, after its one
            // helper has been read.
            if (typeName == "System.Collections.Generic.KeyValuePair`2[System.String,System.String]")
            {
                // This same pair helper is also read in every branch whose entries involve
                // KeyValuePair<string,string>.
                _ = KeyValuePair_string_string.Initialized;
                return [
                    new()
                    {
                        IID = ABI.System.Collections.Generic.KeyValuePairMethods<string, string>.IID,
                        Vtable = ABI.System.Collections.Generic.KeyValuePairMethods<string, string>.AbiToProjectionVftablePtr
                    }
                ];
            }

            // ReadOnlyCollection<ILicenseValidator> reads no helpers. It gets only the non-generic
            // IList and IEnumerable, so its elements reach native code as untyped objects.
            if (typeName == "System.Collections.ObjectModel.ReadOnlyCollection`1[MasterPackager.Licensing.ILicenseValidator]")
            {
                return [
                    new()
                    {
                        IID = ABI.System.Collections.IListMethods.IID,
                        Vtable = ABI.System.Collections.IListMethods.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IEnumerableMethods.IID,
                        Vtable = ABI.System.Collections.IEnumerableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // Enumerator adapter over string. It has seven helper reads and returns six entries:
            // IEnumerator over string, IEnumerable<char>, IEnumerable<object>, IEnumerable and
            // object, plus IDisposable.
            if (typeName == "ABI.System.Collections.Generic.ToAbiEnumeratorAdapter`1[System.String]")
            {
                // The enumerable helpers for char and object are read together with the five
                // enumerator helpers. Two of the reads are therefore for interfaces that have no
                // entry in this branch.
                _ = IEnumerator_string.Initialized;
                _ = IEnumerable_char.Initialized;
                _ = IEnumerator_System_Collections_Generic_IEnumerable_char_.Initialized;
                _ = IEnumerable_object.Initialized;
                _ = IEnumerator_System_Collections_Generic_IEnumerable_object_.Initialized;
                _ = IEnumerator_System_Collections_IEnumerable.Initialized;
                _ = IEnumerator_object.Initialized;
                return [
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumeratorMethods<string>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumeratorMethods<string>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.Generic.IEnumerable<char>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.Generic.IEnumerable<char>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.Generic.IEnumerable<object>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.Generic.IEnumerable<object>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.IEnumerable>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.IEnumerable>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumeratorMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumeratorMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.IDisposableMethods.IID,
                        Vtable = ABI.System.IDisposableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // Enumerator adapter over IEnumerable<object>. It has three helper reads and returns
            // three entries, ending with IDisposable.
            if (typeName == "ABI.System.Collections.Generic.ToAbiEnumeratorAdapter`1[System.Collections.Generic.IEnumerable`1[System.Object]]")
            {
                _ = IEnumerable_object.Initialized;
                _ = IEnumerator_System_Collections_Generic_IEnumerable_object_.Initialized;
                _ = IEnumerator_System_Collections_IEnumerable.Initialized;
                return [
                    new()
                    {
                        // The first entry is IEnumerator<IEnumerable<object>>.
                        // LookupRuntimeClassName gives this type a name built from it, with the
                        // nested argument written as IIterable`1<Object>.
                        IID = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.Generic.IEnumerable<object>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.Generic.IEnumerable<object>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.IEnumerable>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.IEnumerable>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.IDisposableMethods.IID,
                        Vtable = ABI.System.IDisposableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // ReadOnlyCollection of KeyValuePair<string,string>. It returns seven entries: the
            // list, read-only list and enumerable interfaces over the pair type, the read-only
            // list and enumerable interfaces over object, and the non-generic IList and
            // IEnumerable.
            if (typeName == "System.Collections.ObjectModel.ReadOnlyCollection`1[System.Collections.Generic.KeyValuePair`2[System.String,System.String]]")
            {
                // The pair helper is read together with the list, read-only list and enumerable
                // helpers over pairs and over object. That is six reads in all.
                _ = KeyValuePair_string_string.Initialized;
                _ = IList_System_Collections_Generic_KeyValuePair_string__string_.Initialized;
                _ = IReadOnlyList_System_Collections_Generic_KeyValuePair_string__string_.Initialized;
                _ = IReadOnlyList_object.Initialized;
                _ = IEnumerable_System_Collections_Generic_KeyValuePair_string__string_.Initialized;
                _ = IEnumerable_object.Initialized;
                return [
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IListMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.IID,
                        Vtable = ABI.System.Collections.Generic.IListMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IListMethods.IID,
                        Vtable = ABI.System.Collections.IListMethods.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IEnumerableMethods.IID,
                        Vtable = ABI.System.Collections.IEnumerableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // OrderedDictionary<string,string> gets the union of the
            // ReadOnlyDictionary<string,string> entries and the
            // ReadOnlyCollection<KeyValuePair<string,string>> entries. The pair enumerable, the
            // object enumerable and the non-generic IEnumerable appear only once.
            if (typeName == "System.Collections.Generic.OrderedDictionary`2[System.String,System.String]")
            {
                // Eight helpers are read here. This is the union of the five reads in the
                // ReadOnlyDictionary<string,string> branch and the six reads in the
                // ReadOnlyCollection<KeyValuePair<string,string>> branch.
                _ = IDictionary_string_string.Initialized;
                _ = KeyValuePair_string_string.Initialized;
                _ = IList_System_Collections_Generic_KeyValuePair_string__string_.Initialized;
                _ = IReadOnlyDictionary_string_string.Initialized;
                _ = IReadOnlyList_System_Collections_Generic_KeyValuePair_string__string_.Initialized;
                _ = IReadOnlyList_object.Initialized;
                _ = IEnumerable_System_Collections_Generic_KeyValuePair_string__string_.Initialized;
                _ = IEnumerable_object.Initialized;
                // Returns nine entries, with IDictionary<string,string> first. This is why
                // LookupRuntimeClassName names this type IMap`2<String, String>, the same name it
                // gives ReadOnlyDictionary<string,string>.
                return [
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IDictionaryMethods<string, string>.IID,
                        Vtable = ABI.System.Collections.Generic.IDictionaryMethods<string, string>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IListMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.IID,
                        Vtable = ABI.System.Collections.Generic.IListMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyDictionaryMethods<string, string>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyDictionaryMethods<string, string>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IListMethods.IID,
                        Vtable = ABI.System.Collections.IListMethods.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IEnumerableMethods.IID,
                        Vtable = ABI.System.Collections.IEnumerableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // Enumerator adapter over the non-generic IEnumerable. It has one helper read and
            // returns two entries.
            if (typeName == "ABI.System.Collections.Generic.ToAbiEnumeratorAdapter`1[System.Collections.IEnumerable]")
            {
                _ = IEnumerator_System_Collections_IEnumerable.Initialized;
                return [
                    new()
                    {
                        // The generic enumerator is over IEnumerable itself.
                        // LookupRuntimeClassName therefore writes its argument as
                        // Microsoft.UI.Xaml.Interop.IBindableIterable.
                        IID = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.IEnumerable>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.IEnumerable>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.IDisposableMethods.IID,
                        Vtable = ABI.System.IDisposableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // ConstantSplittableMap<string,string> gets read-only dictionary and enumerable
            // entries. Unlike ReadOnlyDictionary<string,string>, it gets no IDictionary entry.
            if (typeName == "ABI.System.Collections.Generic.ConstantSplittableMap`2[System.String,System.String]")
            {
                // Four helpers are read: the read-only dictionary, the pair, the pair enumerable
                // and the object enumerable. There is no dictionary helper, matching the entries
                // below.
                _ = IReadOnlyDictionary_string_string.Initialized;
                _ = KeyValuePair_string_string.Initialized;
                _ = IEnumerable_System_Collections_Generic_KeyValuePair_string__string_.Initialized;
                _ = IEnumerable_object.Initialized;
                // Returns four entries with IReadOnlyDictionary<string,string> first.
                // LookupRuntimeClassName reports IMapView`2 for this type instead of IMap`2.
                return [
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyDictionaryMethods<string, string>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyDictionaryMethods<string, string>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IEnumerableMethods.IID,
                        Vtable = ABI.System.Collections.IEnumerableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // Enumerator adapter over KeyValuePair<string,string>.
            if (typeName == "ABI.System.Collections.Generic.ToAbiEnumeratorAdapter`1[System.Collections.Generic.KeyValuePair`2[System.String,System.String]]")
            {
                // The pair helper, the pair-enumerator helper and the object-enumerator helper are
                // read, covering both generic entries below.
                _ = KeyValuePair_string_string.Initialized;
                _ = IEnumerator_System_Collections_Generic_KeyValuePair_string__string_.Initialized;
                _ = IEnumerator_object.Initialized;
                // Returns three entries: IEnumerator over the pair type, IEnumerator<object> and
                // IDisposable.
                return [
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.Generic.KeyValuePair<string, string>>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumeratorMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumeratorMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.IDisposableMethods.IID,
                        Vtable = ABI.System.IDisposableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // ReadOnlyCollection of the nested editing-mode type. It returns the same four
            // interfaces as the ImmutableList branch for that element type, but with
            // IReadOnlyList<object> first and the non-generic IList third.
            if (typeName == "System.Collections.ObjectModel.ReadOnlyCollection`1[MasterPackager.AppDeployToolkit.V4.RemoveMsiUsingProductNameScript+RemoveMsiUsingProductNameFiltersEditingMode]")
            {
                // These are the same two object-based helper reads as in the ImmutableList branch
                // for this element type.
                _ = IReadOnlyList_object.Initialized;
                _ = IEnumerable_object.Initialized;
                return [
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IReadOnlyListMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IReadOnlyListMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.Generic.IEnumerableMethods<object>.IID,
                        Vtable = ABI.System.Collections.Generic.IEnumerableMethods<object>.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IListMethods.IID,
                        Vtable = ABI.System.Collections.IListMethods.AbiToProjectionVftablePtr
                    },
                    new()
                    {
                        IID = ABI.System.Collections.IEnumerableMethods.IID,
                        Vtable = ABI.System.Collections.IEnumerableMethods.AbiToProjectionVftablePtr
                    }
                ];
            }

            // Any type not matched above gets null. This includes other instantiations of the same
            // generic definitions, such as List<int>, and types derived from a listed type.
            return null;
        }

        /// <summary>
        /// Gets the Windows Runtime class name for a specified type.
        /// </summary>
        /// <param name="type">The input type.</param>
        /// <returns>The Windows Runtime class name for <paramref name="type"/>, if it is native-compatible.</returns>
        private static string? LookupRuntimeClassName(Type type)
        {
            // Matching is the same ordinal, exact comparison of ToString() text used in
            // LookupVtableEntries. The set of type names recognised here is the same as the set
            // recognised there.
            string typeName = type.ToString();

            // In each branch, the name returned is the Windows Runtime form of the first entry
            // that LookupVtableEntries returns for the same type. For both dictionaries here that
            // first entry is IDictionary<string,string>, written as IMap`2.
            if (typeName == "System.Collections.ObjectModel.ReadOnlyDictionary`2[System.String,System.String]" || typeName == "System.Collections.Generic.OrderedDictionary`2[System.String,System.String]")
            {
                // The name is written in Windows Runtime generic syntax: the arity after a
                // backtick and the type arguments in angle brackets, separated by a comma and a
                // space, with String in place of System.String.
                return "Windows.Foundation.Collections.IMap`2<String, String>";
            }

            // All three string list types have IList<string> as their first entry, so all three
            // get IVector`1<String>.
            if (typeName == "System.Collections.ObjectModel.ReadOnlyCollection`1[System.String]" || typeName == "System.Collections.Immutable.ImmutableList`1[System.String]" || typeName == "System.Collections.Generic.List`1[System.String]")
            {
                return "Windows.Foundation.Collections.IVector`1<String>";
            }

            // The first entry, IEnumerator<object>, is written here as IIterator`1<Object>.
            if (typeName == "ABI.System.Collections.Generic.ToAbiEnumeratorAdapter`1[System.Object]")
            {
                return "Windows.Foundation.Collections.IIterator`1<Object>";
            }

            // Both types have the non-generic IList as their first entry. That interface's name
            // comes from the Microsoft.UI.Xaml.Interop namespace rather than
            // Windows.Foundation.Collections.
            if (typeName == "System.Collections.Immutable.ImmutableList`1[MasterPackager.AppDeployToolkit.V4.RemoveMsiUsingProductNameScript+RemoveMsiUsingProductNameFiltersEditingMode]" ||
                typeName == "System.Collections.ObjectModel.ReadOnlyCollection`1[MasterPackager.Licensing.ILicenseValidator]")
            {
                // This name has no generic arguments, because the entry it corresponds to is not
                // generic.
                return "Microsoft.UI.Xaml.Interop.IBindableVector";
            }

            // All six string-keyed maps have IEnumerable<object> as their first entry. They
            // therefore report an iterable of objects, not a map name.
            if (typeName == "ABI.System.Collections.Generic.ConstantSplittableMap`2[System.String,MasterPackager.WinUI.Commons.Helpers.ColumnSharedSizeGroup]" ||
                typeName == "System.Collections.ObjectModel.ReadOnlyDictionary`2[System.String,MasterWrapper.Snippets.Snippet]" ||
                typeName == "System.Collections.ObjectModel.ReadOnlyDictionary`2[System.String,MasterPackager.WinUI.Commons.Helpers.ColumnSharedSizeGroup]" ||
                typeName == "System.Collections.Generic.Dictionary`2[System.String,MasterWrapper.Snippets.Snippet]" ||
                typeName == "System.Collections.Generic.Dictionary`2[System.String,MasterPackager.WinUI.Commons.Helpers.ColumnSharedSizeGroup]" ||
                typeName == "ABI.System.Collections.Generic.ConstantSplittableMap`2[System.String,MasterWrapper.Snippets.Snippet]")
            {
                return "Windows.Foundation.Collections.IIterable`1<Object>";
            }

            // The first entry is IEnumerator<IEnumerable<char>>. Its argument is also written in
            // Windows Runtime form, as IIterable`1<Char>.
            if (typeName == "ABI.System.Collections.Generic.ToAbiEnumeratorAdapter`1[System.Collections.Generic.IEnumerable`1[System.Char]]")
            {
                return "Windows.Foundation.Collections.IIterator`1<Windows.Foundation.Collections.IIterable`1<Char>>";
            }

            // The set's first entry, IEnumerable<string>, becomes IIterable`1<String>.
            if (typeName == "System.Collections.ObjectModel.ReadOnlySet`1[System.String]")
            {
                return "Windows.Foundation.Collections.IIterable`1<String>";
            }

            // Task<Task>'s only entry is IDisposable, whose Windows Runtime name is IClosable.
            if (typeName == "System.Threading.Tasks.Task`1[System.Threading.Tasks.Task]")
            {
                return "Windows.Foundation.IClosable";
            }

            // The single key-value pair entry is written as IKeyValuePair`2 with both arguments as
            // String.
            if (typeName == "System.Collections.Generic.KeyValuePair`2[System.String,System.String]")
            {
                return "Windows.Foundation.Collections.IKeyValuePair`2<String, String>";
            }

            // The first entry, IEnumerator<string>, becomes IIterator`1<String>.
            if (typeName == "ABI.System.Collections.Generic.ToAbiEnumeratorAdapter`1[System.String]")
            {
                return "Windows.Foundation.Collections.IIterator`1<String>";
            }

            // Both the enumerator and the enumerable in the nested argument are written in Windows
            // Runtime form.
            if (typeName == "ABI.System.Collections.Generic.ToAbiEnumeratorAdapter`1[System.Collections.Generic.IEnumerable`1[System.Object]]")
            {
                return "Windows.Foundation.Collections.IIterator`1<Windows.Foundation.Collections.IIterable`1<Object>>";
            }

            // The element type appears as IKeyValuePair`2<String, String> inside the IVector name.
            // This matches the first entry, IList<KeyValuePair<string,string>>.
            if (typeName == "System.Collections.ObjectModel.ReadOnlyCollection`1[System.Collections.Generic.KeyValuePair`2[System.String,System.String]]")
            {
                return "Windows.Foundation.Collections.IVector`1<Windows.Foundation.Collections.IKeyValuePair`2<String, String>>";
            }

            // The non-generic IEnumerable, used as a type argument, is written as
            // Microsoft.UI.Xaml.Interop.IBindableIterable.
            if (typeName == "ABI.System.Collections.Generic.ToAbiEnumeratorAdapter`1[System.Collections.IEnumerable]")
            {
                return "Windows.Foundation.Collections.IIterator`1<Microsoft.UI.Xaml.Interop.IBindableIterable>";
            }

            // IMapView`2 here matches this type's first entry, IReadOnlyDictionary<string,string>.
            // ReadOnlyDictionary<string,string> has IDictionary first and so gets IMap`2.
            if (typeName == "ABI.System.Collections.Generic.ConstantSplittableMap`2[System.String,System.String]")
            {
                return "Windows.Foundation.Collections.IMapView`2<String, String>";
            }

            // The pair type is nested inside the iterator name, as in the
            // ReadOnlyCollection-of-pairs branch above.
            if (typeName == "ABI.System.Collections.Generic.ToAbiEnumeratorAdapter`1[System.Collections.Generic.KeyValuePair`2[System.String,System.String]]")
            {
                return "Windows.Foundation.Collections.IIterator`1<Windows.Foundation.Collections.IKeyValuePair`2<String, String>>";
            }

            // This ReadOnlyCollection's first entry is IReadOnlyList<object>, so it gets
            // IVectorView`1<Object>. The ImmutableList with the same element type is named
            // IBindableVector.
            if (typeName == "System.Collections.ObjectModel.ReadOnlyCollection`1[MasterPackager.AppDeployToolkit.V4.RemoveMsiUsingProductNameScript+RemoveMsiUsingProductNameFiltersEditingMode]")
            {
                return "Windows.Foundation.Collections.IVectorView`1<Object>";
            }

            // A null result means the type has no Windows Runtime class name in this table.
            return null;
        }
    }
}
