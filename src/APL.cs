using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Telsalin.Data;

/// <summary>
/// The bridge's table of saved objects and its data-binding entries, which the interpreter calls.
/// </summary>
public static class APL
{
	static private List<object> _saved = new List<object>();

	// Keeps o and returns its number, from 1 up; 0 stands for none.
	public static int SaveObject(object o)
	{
		lock (_saved)
		{
			_saved.Add(o);
			return(_saved.Count);
		}
	}

	public static object GetSavedObject(int n)
	{
		lock (_saved)
		{
			return(_saved[n - 1]);
		}
	}

	// A del_NewDataBoundHandler: builds a list or namespace handler and returns a handle to it.
	unsafe public static tagGCHANDLE* NewDataBoundHandler(void* pThis,sTelsalinInterfaces* sdyalog, DATA_HANDLER_INFO* info)
	{
		DataBoundHandler handler;

		if (0 != info->isnamespace)
			handler = new DataBoundNamespace(sdyalog, info);
		else
			handler = new DataBoundListHandler(sdyalog, info);

		return((tagGCHANDLE*)GCHandle.ToIntPtr(GCHandle.Alloc(handler)));
	}

	// A del_DataBoundSendChanged: tells the handler that its variable has changed.
	unsafe public static int DataBoundSendChanged(void* pThis,sTelsalinInterfaces* sdyalog, tagGCHANDLE* handler, DATA_HANDLER_UPDATE* update)
	{
		DataBoundHandler h = (DataBoundHandler)GCHandle.FromIntPtr((IntPtr)handler).Target;

		h._count = h.HandlerRequest(DataBoundHandler.OpCount, h._name, -1, null, out _);
		h.OnChanged(update->index, new string((sbyte*)update->name));
		return(0);
	}
}
