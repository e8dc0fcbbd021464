using System;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;

namespace Telsalin.Data
{
    // Base class for handlers bound to an APL variable; the data
    // stays in the interpreter, reached through its data request.
    public abstract class DataBoundHandler
    {
	// Operation codes of the interpreter's data request.
	internal const int OpGet = 0;
	internal const int OpSet = 1;
	internal const int OpAdd = 2;
	internal const int OpRemove = 3;
	internal const int OpReplace = 4;
	internal const int OpIndexOf = 5;
	internal const int OpCount = 6;

	static int		_tokens;

	unsafe sTelsalinInterfaces*	_sdyalog;
	internal int		_id;
	internal int		_token;
	internal string		_name;
	internal int		_count;
	internal int		_create;
	internal int		_changed;
	internal int		_canchange;

	unsafe protected DataBoundHandler
	(
		sTelsalinInterfaces* sdyalog,
		int id,
		int create,
		int changed,
		int canchange,
		string name
	)
	{
		HandlerInit(sdyalog, id, create, changed, canchange, name);
	}

	unsafe protected void HandlerInit
	(
		sTelsalinInterfaces* sdyalog,
		int id,
		int create,
		int changed,
		int canchange,
		string name
	)
	{
		_sdyalog = sdyalog;
		_id = id;
		_create = create;
		_changed = changed;
		_canchange = canchange;
		_name = name;
		// A new token tells this binding of the id from any other.
		_token = Interlocked.Increment(ref _tokens);
		_count = HandlerRequest(OpCount, _name, -1, null, out _);
	}

	// Here when the associated APL variable changes.
	internal abstract void OnChanged(int index, string name);

	internal abstract object Tag();

	// Makes this handler stand for the same APL variable as src.
	unsafe protected void FixShallowCopy(DataBoundHandler src)
	{
		_sdyalog = src._sdyalog;
		_id = src._id;
		_token = src._token;
		_name = src._name;
		_count = src._count;
		_create = src._create;
		_changed = src._changed;
		_canchange = src._canchange;
	}

	// Index -1 reads the whole named item.
	internal object HandlerGetItem(string name, int index)
	{
		object result;

		HandlerRequest(OpGet, name, index, null, out result);
		return(result);
	}

	internal void HandlerSetItem(string name, int index, object value)
	{
		HandlerRequest(OpSet, name, index, value, out _);
	}

	// Index -1 appends; returns the new item's index.
	internal int HandlerAdd(string name, int index, object value)
	{
		return(HandlerRequest(OpAdd, name, index, value, out _));
	}

	// Index -1 removes by value.
	internal void HandlerRemove(string name, int index, object value)
	{
		HandlerRequest(OpRemove, name, index, value, out _);
	}

	// Replaces the whole named item; null empties a list.
	internal void HandlerReplace(string name, object value)
	{
		HandlerRequest(OpReplace, name, -1, value, out _);
	}

	// The index of value in this handler's variable, or -1.
	internal int HandlerIndexOf(object value)
	{
		return(HandlerRequest(OpIndexOf, _name, -1, value, out _));
	}

	// Makes one data request of the interpreter; value and result cross
	// as GC handles, each freed by this side once the call is over.
	unsafe internal int HandlerRequest(int op, string name, int index, object value, out object result)
	{
		del_DataRequest request = (del_DataRequest)Marshal.GetDelegateForFunctionPointer
			(_sdyalog->DataRequest, typeof(del_DataRequest));
		GCHandle v = GCHandle.Alloc(value);
		IntPtr r = IntPtr.Zero;
		int rc;

		fixed (byte* n = Encoding.Default.GetBytes(name + "\0"))
		{
			rc = request(_sdyalog, _id, op, n, index,
				(tagGCHANDLE*)GCHandle.ToIntPtr(v), (tagGCHANDLE**)&r);
		}
		v.Free();

		result = null;
		if (IntPtr.Zero != r)
		{
			GCHandle h = GCHandle.FromIntPtr(r);

			result = h.Target;
			h.Free();
		}
		return(rc);
	}
    }
}
