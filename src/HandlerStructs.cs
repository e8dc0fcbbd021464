using System;

// Native layouts named by the delegates in HandlerDelegates.cs. They are owned by the
// interpreter; a member is declared only where a line of this code reads it.

public struct tagGCHANDLE {}
public struct LOCALP {}
public struct tagNET_FROM_APL {}
public struct Pocket {}
public struct ExecuteMethodArgs {}
public struct GetMethodDisplayFormArgs {}
public struct BRIDGE_INFO {}
public struct IUnknown {}
public struct tagDYALOGWORKSPACEINFO {}

/// <summary>
/// The interpreter interface block: its entries that the bridge calls.
/// </summary>
public struct sTelsalinInterfaces
{
	public IntPtr	DataRequest;	// a del_DataRequest
}

/// <summary>
/// What the interpreter says of a variable that it binds to a new handler.
/// </summary>
public unsafe struct DATA_HANDLER_INFO
{
	public int	id;
	public int	create;
	public int	changed;
	public int	canchange;
	public int	isnamespace;	// non-zero for a namespace handler, else a list
	public byte*	name;		// null-terminated
	public int	type;		// a saved object number, 0 for none
	public byte*	names;		// member names, each null-terminated; an empty name ends them
}

/// <summary>
/// What changed in a bound variable.
/// </summary>
public unsafe struct DATA_HANDLER_UPDATE
{
	public int	index;
	public byte*	name;		// null-terminated
}
