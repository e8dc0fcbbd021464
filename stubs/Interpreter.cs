// Stand-in for the APL interpreter, a host program that can't be had here. It keeps real
// variables by handler id and name (a list as an IList, a member as a value), serves the
// bridge's data requests on them, has the bridge build handlers, and reports each change of a
// bound variable through APL.DataBoundSendChanged, as the interpreter does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Telsalin.Data;

public unsafe class Interpreter
{
	unsafe delegate object WithInfo(DATA_HANDLER_INFO* info);

	public readonly sTelsalinInterfaces* Interfaces;

	// Kept alive for as long as the bridge may call through its pointer.
	readonly del_DataRequest _request;
	readonly Dictionary<string, object> _vars = new Dictionary<string, object>();
	readonly Dictionary<int, IntPtr> _handlers = new Dictionary<int, IntPtr>();

	public Interpreter()
	{
		_request = DataRequest;
		Interfaces = (sTelsalinInterfaces*)Marshal.AllocHGlobal(sizeof(sTelsalinInterfaces));
		Interfaces->DataRequest = Marshal.GetFunctionPointerForDelegate(_request);
	}

	// A variable of id; an assignment is reported to the handler bound to id.
	public object this[int id, string name]
	{
		get
		{
			object value;

			_vars.TryGetValue(Key(id, name), out value);
			return(value);
		}
		set
		{
			_vars[Key(id, name)] = value;
			Changed(id, -1, name);
		}
	}

	static string Key(int id, string name)
	{
		return(id + " " + name);
	}

	// Binds the list variable name of id to a new list handler.
	public DataBoundListHandler BindList(int id, string name)
	{
		return((DataBoundListHandler)Bind(id, name, 0, 0));
	}

	// Binds the members of namespace id to a new namespace handler; type is a saved object
	// number, or 0.
	public DataBoundNamespace BindNamespace(int id, string name, int type, params string[] members)
	{
		return((DataBoundNamespace)Bind(id, name, 1, type, members));
	}

	object Bind(int id, string name, int isnamespace, int type, params string[] members)
	{
		return(Info(id, name, isnamespace, type, members, info =>
		{
			_handlers[id] = (IntPtr)APL.NewDataBoundHandler(null, Interfaces, info);
			return(GCHandle.FromIntPtr(_handlers[id]).Target);
		}));
	}

	// Rebinds the list handler of oldid to the variable name of id.
	public void Rebind(int oldid, int id, string name)
	{
		IntPtr handle = _handlers[oldid];

		_handlers.Remove(oldid);
		_handlers[id] = handle;
		Info(id, name, 0, 0, new string[0], info =>
		{
			((DataBoundListHandler)GCHandle.FromIntPtr(handle).Target).Init(Interfaces, info);
			return(null);
		});
	}

	// Lays out the handler info for one call, and frees it after.
	object Info(int id, string name, int isnamespace, int type, string[] members, WithInfo call)
	{
		DATA_HANDLER_INFO info = new DATA_HANDLER_INFO();
		IntPtr n = Native(name);
		IntPtr m = Native(string.Join("\0", members) + "\0");

		try
		{
			info.id = id;
			info.isnamespace = isnamespace;
			info.type = type;
			info.name = (byte*)n;
			info.names = (byte*)m;
			return(call(&info));
		}
		finally
		{
			Marshal.FreeHGlobal(n);
			Marshal.FreeHGlobal(m);
		}
	}

	// A null-terminated byte string in unmanaged memory, which may hold other nulls.
	static IntPtr Native(string s)
	{
		byte[] bytes = Encoding.Default.GetBytes(s + "\0");
		IntPtr p = Marshal.AllocHGlobal(bytes.Length);

		Marshal.Copy(bytes, 0, p, bytes.Length);
		return(p);
	}

	// Tells the handler bound to id, if any, that its variable has changed.
	void Changed(int id, int index, string name)
	{
		IntPtr handler;
		DATA_HANDLER_UPDATE update;
		IntPtr n;

		if (!_handlers.TryGetValue(id, out handler))
			return;
		n = Native(name);
		update.index = index;
		update.name = (byte*)n;
		try
		{
			APL.DataBoundSendChanged(null, Interfaces, (tagGCHANDLE*)handler, &update);
		}
		finally
		{
			Marshal.FreeHGlobal(n);
		}
	}

	// Serves one data request of the bridge.
	int DataRequest(sTelsalinInterfaces* sdyalog, int id, int op, byte* name, int index, tagGCHANDLE* value, tagGCHANDLE** result)
	{
		string n = new string((sbyte*)name);
		object v = GCHandle.FromIntPtr((IntPtr)value).Target;
		object var = this[id, n];
		IList list = var as IList;
		int rc = 0;

		switch (op)
		{
		case DataBoundHandler.OpGet:
			*result = (tagGCHANDLE*)GCHandle.ToIntPtr(GCHandle.Alloc(-1 == index ? var : list[index]));
			return(0);
		case DataBoundHandler.OpCount:
			return(null == list ? 0 : list.Count);
		case DataBoundHandler.OpIndexOf:
			return(null == list ? -1 : list.IndexOf(v));
		case DataBoundHandler.OpSet:
			list[index] = v;
			break;
		case DataBoundHandler.OpAdd:
			if (-1 == index)
				index = list.Add(v);
			else
				list.Insert(index, v);
			rc = index;
			break;
		case DataBoundHandler.OpRemove:
			if (-1 == index)
				list.Remove(v);
			else
				list.RemoveAt(index);
			break;
		case DataBoundHandler.OpReplace:
			// A null replacing a list empties it.
			if (null == v && null != list)
				list.Clear();
			else
				_vars[Key(id, n)] = v;
			break;
		}
		Changed(id, index, n);
		return(rc);
	}
}
