/*
 * Wraps a COM collection of Variable objects for .NET. Each member is an extern call that the
 * runtime forwards to the native object, which holds all state, so enumeration sees the same
 * collection that Add, Remove and RemoveAll change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MapXLib
{
    /// <summary>
    /// With ClassInterfaceType.None and ComImport, calls go through the implemented interfaces, and
    /// the Guid names the COM class the runtime creates.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3D928FE1-1D1B-449E-B134-DA5FECB6DB96")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class VariablesClass : CMapXVariables, Variables, IEnumerable
    {
        /// <summary>
        /// Index is passed to the native side as a VARIANT; TypeLibFunc 64 marks this member
        /// hidden.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(64)]
        public virtual extern Variable _Item([MarshalAs(UnmanagedType.Struct)] object Index);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void Remove([MarshalAs(UnmanagedType.Struct)] object Index);

        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern Variable Add([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.Struct)] object Value);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void RemoveAll();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(6)]
        public virtual extern Variables Clone();

        /// <summary>
        /// DispId -4 is the standard COM enumerator id; the custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, so foreach works.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(1)]
        public virtual extern IEnumerator GetEnumerator();
    }
}
