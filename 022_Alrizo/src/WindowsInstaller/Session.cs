/*
 * Exposes an installer session to managed code through late-bound IDispatch calls, so callers can
 * read and write session properties by name and run a named action, with strings passed as BSTRs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WindowsInstaller
{
  [ComImport]
  [Guid("000C109E-0000-0000-C000-000000000046")]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  [TypeIdentifier]
  public interface Session
  {
    /// <summary>
    /// The getter and setter share dispatch ID 2, so both go through one IDispatch member, which
    /// other languages see as Property.
    /// </summary>
    [DispId(2)]
    [IndexerName("Property")]
    string this[[In] [MarshalAs(UnmanagedType.BStr)] string Name]
    {
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(2)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(2)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// Dispatch ID 8 runs the named action and returns its status.
    /// </summary>
    [DispId(8)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    MsiDoActionStatus DoAction([In] [MarshalAs(UnmanagedType.BStr)] string Action);
  }
}
