/*
 * Declares the managed delegate types for a table of callbacks that pass raw pointers to and from
 * native code. Each delegate except del_DataRequest begins with an opaque void* pThis followed by
 * the sTelsalinInterfaces* pointer, while del_DataRequest begins with the interface pointer.
 * Objects cross as tagGCHANDLE pointers and values as LOCALP pointers, a few calls return Pocket
 * pointers, and extra results come back through double pointers. When a delegate is bound to a
 * native function pointer, its parameter order, widths and return type must match that function
 * exactly, or arguments and results are read from the wrong places.
 */
using System.Runtime.InteropServices;

// delegates for the comm functions...
internal unsafe delegate int
del_AbortNetThread(void *pThis,sTelsalinInterfaces* sdyalog, void* thread, int code);

/// <summary>
/// The flag travels as the address of one byte, so the callee can read or change it in place rather
/// than receiving a copy.
/// </summary>
internal unsafe delegate int
del_Break(void* pThis,sTelsalinInterfaces* sdyalog, byte* flag);

/// <summary>
/// Like del_CheckThreadAbort, del_ClearAppDomain, del_Compact and del_ListAllMetaData, this takes
/// nothing beyond the two leading pointers and reports only through its int result.
/// </summary>
internal unsafe delegate int
del_BridgeStop(void* pThis,sTelsalinInterfaces* sdyalog);

/// <summary>
/// Uses the same ExecuteMethodArgs struct as del_ExecuteMethod, so a layout change to that struct
/// affects both calls.
/// </summary>
internal unsafe delegate int
del_CallBaseConstructor(void* pThis,sTelsalinInterfaces* sdyalog, ExecuteMethodArgs* args);

/// <summary>
/// Returns a tagGCHANDLE pointer and also takes a LOCALP result pointer, so output can arrive
/// through either route; flags is an int passed by value.
/// </summary>
internal unsafe delegate tagGCHANDLE* del_Cast(void* pThis,sTelsalinInterfaces* sdyalog, int flags, tagGCHANDLE* handle, tagGCHANDLE* type, LOCALP* result);

internal unsafe delegate int
del_CheckThreadAbort(void* pThis,sTelsalinInterfaces* sdyalog);

/// <summary>
/// U1 marshals the bool result as a single byte, zero meaning false and any other value true,
/// instead of the default four-byte Win32 BOOL, so the native side must return a one-byte value.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal unsafe delegate bool
del_ClassImplementsMember(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type, byte* name, uint flags);

internal unsafe delegate int
del_ClearAppDomain(void* pThis,sTelsalinInterfaces* sdyalog);

internal unsafe delegate int
del_Compact(void* pThis,sTelsalinInterfaces* sdyalog);

/// <summary>
/// Unlike del_CreateException, which takes a single LOCALP value, this one takes an int code and
/// three raw byte pointers; both return a tagGCHANDLE pointer.
/// </summary>
internal unsafe delegate tagGCHANDLE* del_CreateTelsalinException(void* pThis,sTelsalinInterfaces* sdyalog, int code, byte* e, byte* m, byte* d);

internal unsafe delegate tagGCHANDLE* del_CreateException(void* pThis,sTelsalinInterfaces* sdyalog, LOCALP* value);

/// <summary>
/// The thread argument is an untyped pointer, the same kind that del_AbortNetThread takes alongside
/// its int code.
/// </summary>
internal unsafe delegate int
del_CreateNetThread(void* pThis,sTelsalinInterfaces* sdyalog, void* thread);

internal unsafe delegate int
del_CreateTypedDelegate(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* t, LOCALP* value, int flags);

/// <summary>
/// The handler crosses as a tagGCHANDLE, while the change itself travels in a DATA_HANDLER_UPDATE
/// struct passed by address.
/// </summary>
internal unsafe delegate int
del_DataBoundSendChanged(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handler, DATA_HANDLER_UPDATE* update);

internal unsafe delegate int
del_Destroy(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle);

internal unsafe delegate int
del_DisplayException(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, int flags);

internal unsafe delegate tagGCHANDLE* del_DupHandle(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle);

/// <summary>
/// This is the only delegate here that returns nothing, so a caller gets no status back from it.
/// </summary>
internal unsafe delegate void
del_EmitDestroy(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* hEmit);

/// <summary>
/// del_EmitEvent, del_EmitField and del_EmitFunction share the order hEmit, type, value; only
/// del_EmitField adds a trailing uint flags.
/// </summary>
internal unsafe delegate int
del_EmitEvent(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* hEmit, tagGCHANDLE* type, LOCALP* value);

internal unsafe delegate int
del_EmitField(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* hEmit, tagGCHANDLE* type, LOCALP* value, uint flags);

internal unsafe delegate int
del_EmitFunction(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* hEmit, tagGCHANDLE* type, LOCALP* value);

/// <summary>
/// Returns a tagGCHANDLE pointer, the same type that del_EnumeratorGetAll and del_EnumeratorGetNext
/// accept as their enumerator argument; both of those take a LOCALP result pointer.
/// </summary>
internal unsafe delegate tagGCHANDLE* del_EnumeratorCreate(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle);

internal unsafe delegate int
del_EnumeratorGetAll(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* enumerator, LOCALP* result);

internal unsafe delegate int
del_EnumeratorGetNext(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* enumerator, LOCALP* result);

internal unsafe delegate int
del_ExecuteMethod(void* pThis,sTelsalinInterfaces* sdyalog, ExecuteMethodArgs* args);

internal unsafe delegate int
del_ExitApplication(void* pThis,sTelsalinInterfaces* sdyalog, int code);

internal unsafe delegate int
del_FinalizeNamespace(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle);

/// <summary>
/// The three byte pointers first, second and third appear again under the same names in
/// del_NewNamespace.
/// </summary>
internal unsafe delegate tagGCHANDLE* del_FinalizeWorkspace(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, byte* first, byte* second, byte* third);

/// <summary>
/// del_FindBaseConstructorMatch, del_FindMethodMatch and del_FindPropMatch each take only a
/// tagNET_FROM_APL pointer, so all their inputs and outputs travel inside that struct.
/// </summary>
internal unsafe delegate int
del_FindBaseConstructorMatch(void* pThis,sTelsalinInterfaces* sdyalog, tagNET_FROM_APL* request);

internal unsafe delegate int
del_FindMethodMatch(void* pThis,sTelsalinInterfaces* sdyalog, tagNET_FROM_APL* request);

internal unsafe delegate tagGCHANDLE* del_FindNetDefaultProp(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type, uint* flags);

/// <summary>
/// Returns a uint, as do del_GetBridgeInfo, del_GetMemberFlags and del_GetTypeFlags, rather than
/// the int that most calls here return.
/// </summary>
internal unsafe delegate uint
del_FindOverrideTargets(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type, LOCALP* result);

internal unsafe delegate int
del_FindPropMatch(void* pThis,sTelsalinInterfaces* sdyalog, tagNET_FROM_APL* request);

internal unsafe delegate tagGCHANDLE* del_GetAppDomainHandle(void* pThis,sTelsalinInterfaces* sdyalog);

internal unsafe delegate tagGCHANDLE* del_GetBaseImplementation(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type);

internal unsafe delegate uint
del_GetBridgeInfo(void* pThis,sTelsalinInterfaces* sdyalog, BRIDGE_INFO* info);

internal unsafe delegate int
del_GetClassTree(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type, LOCALP* result);

/// <summary>
/// The count is passed by address, so the callee can write a count back next to the returned handle
/// pointer.
/// </summary>
internal unsafe delegate tagGCHANDLE* del_GetConstructors(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* type, int* count);

/// <summary>
/// Returns an untyped pointer rather than a tagGCHANDLE, so the caller must know from context what
/// it refers to.
/// </summary>
internal unsafe delegate void* del_GetControlHandle(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle);

/// <summary>
/// Takes two separate LOCALP pointers, data and names, after the handle.
/// </summary>
internal unsafe delegate int
del_GetDataTableContents(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, LOCALP* data, LOCALP* names);

internal unsafe delegate int
del_GetDefaultProperty(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type, LOCALP* result);

/// <summary>
/// The caller supplies buffer together with its length; del_GetExceptionMessage follows the same
/// pattern with cp and mlen.
/// </summary>
internal unsafe delegate int
del_GetDesc(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type, byte* buffer, int length, int flags);

/// <summary>
/// sender and args are double pointers, so the callee can write a tagGCHANDLE pointer back into
/// each of the caller's variables.
/// </summary>
internal unsafe delegate int
del_GetEventArgs(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, byte* name, LOCALP* value, tagGCHANDLE** sender, tagGCHANDLE** args);

internal unsafe delegate int
del_GetEventHandler(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, int index, tagGCHANDLE* type, byte* name);

internal unsafe delegate int
del_GetExceptionMessage(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, byte* cp, int mlen);

/// <summary>
/// Shares the shape handle, type, LOCALP result with del_GetClassTree, del_GetDefaultProperty and
/// del_GetProperty.
/// </summary>
internal unsafe delegate int
del_GetField(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type, LOCALP* result);

internal unsafe delegate uint
del_GetMemberFlags(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, byte* name, uint flags);

/// <summary>
/// classes and NonPublic cross as plain ints, and the result is a Pocket pointer, as it is for
/// del_GetNthStackSection and del_ReadUnicodeFile.
/// </summary>
internal unsafe delegate Pocket* del_GetMembers(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type, int classes, int NonPublic, byte* cp);

internal unsafe delegate int
del_GetMethodDisplayForm(void* pThis,sTelsalinInterfaces* sdyalog, GetMethodDisplayFormArgs* args);

internal unsafe delegate tagGCHANDLE* del_GetMyType(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type, byte* name);

internal unsafe delegate Pocket* del_GetNthStackSection(void* pThis,sTelsalinInterfaces* sdyalog, int n);

internal unsafe delegate int
del_GetProperty(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type, LOCALP* result);

internal unsafe delegate tagGCHANDLE* del_GetTypeBuilder(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle);

internal unsafe delegate uint
del_GetTypeFlags(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* type);

internal unsafe delegate tagGCHANDLE* del_GetTypeOf(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, byte* name);

internal unsafe delegate int
del_InSysError(void* pThis,sTelsalinInterfaces* sdyalog, int code, int s2);

internal unsafe delegate int
del_InUse(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle);

internal unsafe delegate int
del_InstallMetaDataForType(void* pThis,sTelsalinInterfaces* sdyalog, byte* name);

internal unsafe delegate int
del_IsInterfaceMethod(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, byte* name);

/// <summary>
/// flags and member are passed by address so the callee can write them back, while options is an
/// int passed by value.
/// </summary>
internal unsafe delegate int
del_IsMember(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type, byte* name, int* flags, tagGCHANDLE** member, int options);

/// <summary>
/// Marshalled as a one-byte bool for the same reason as del_ClassImplementsMember.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal unsafe delegate bool
del_IsNamespace(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, byte* name);

internal unsafe delegate int
del_IsType(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, byte* name, tagGCHANDLE** type);

internal unsafe delegate int
del_IsTypeOrNamespace(void* pThis,sTelsalinInterfaces* sdyalog, byte* name);

internal unsafe delegate int
del_ListAllMetaData(void* pThis,sTelsalinInterfaces* sdyalog);

internal unsafe delegate tagGCHANDLE* del_Load(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, byte* name, tagGCHANDLE* type, LOCALP* args);

internal unsafe delegate tagGCHANDLE* del_LoadAssemblies(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type, byte* names);

/// <summary>
/// name is a byte buffer with an int length, while path is a char buffer whose elements are
/// two-byte UTF-16 code units, with a uint length.
/// </summary>
internal unsafe delegate int
del_LoadAssembly(void* pThis,sTelsalinInterfaces* sdyalog, byte* name, int length, char* path, uint pathLength);

internal unsafe delegate int
del_NameIsEvent(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type, byte* name);

/// <summary>
/// The IUnknown double pointer lets the callee write an IUnknown pointer back to the caller.
/// </summary>
internal unsafe delegate int
del_NetControlGetIUnknown(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, IUnknown** unknown);

/// <summary>
/// Returns one tagGCHANDLE pointer and can write a second one through control.
/// </summary>
internal unsafe delegate tagGCHANDLE* del_NetControlLoad(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, byte* name, LOCALP* args, tagGCHANDLE** control);

/// <summary>
/// Takes the DATA_HANDLER_INFO struct whose id, create, changed, canchange and name fields the
/// DataBoundListHandler and DataBoundPropertyNotifyHandler constructors read.
/// </summary>
internal unsafe delegate tagGCHANDLE* del_NewDataBoundHandler(void* pThis,sTelsalinInterfaces* sdyalog, DATA_HANDLER_INFO* info);

/// <summary>
/// With twelve parameters this is the longest signature here; workspace and parent are handles,
/// while flags and options are separate ints.
/// </summary>
internal unsafe delegate tagGCHANDLE* del_NewNamespace(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* workspace, tagGCHANDLE* type, LOCALP* args, int flags, byte* name, byte* first, byte* second, byte* third, tagGCHANDLE* parent, int options);

internal unsafe delegate tagGCHANDLE* del_NewWorkspace(void* pThis,sTelsalinInterfaces* sdyalog, tagDYALOGWORKSPACEINFO* info, int flags);

internal unsafe delegate int
del_RaiseEvent(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, byte* name, LOCALP* args);

internal unsafe delegate Pocket* del_ReadUnicodeFile(void* pThis,sTelsalinInterfaces* sdyalog, byte* path, int flags);

internal unsafe delegate int
del_RemoveAllEvents(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handle, tagGCHANDLE* type);

/// <summary>
/// del_RunmOperator below has the same args and hr but no hl handle and no res pointer; both end
/// with an int fn.
/// </summary>
internal unsafe delegate int
del_RunOperator(void* pThis,sTelsalinInterfaces* sdyalog, LOCALP* args, tagGCHANDLE* hl, tagGCHANDLE* hr, LOCALP* res, int fn);

internal unsafe delegate int
del_RunmOperator(void* pThis,sTelsalinInterfaces* sdyalog, LOCALP* args, tagGCHANDLE* hr, int fn);

internal unsafe delegate int
del_SameReference(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* first, tagGCHANDLE* second);

/// <summary>
/// The interpreter's data request: one operation (DataBoundHandler.Op*) on a variable of the
/// handler id. Values cross as GC handles; the int result is that of add, index-of and count.
/// </summary>
internal unsafe delegate int
del_DataRequest(sTelsalinInterfaces* sdyalog, int id, int op, byte* name, int index, tagGCHANDLE* value, tagGCHANDLE** result);
