using System;
using System.Collections;
using System.Reflection.Emit;
using System.ComponentModel;

namespace Telsalin.Data
{
    // Base class for dynamically bound memberless objects
    public class DataBoundListHandler : DataBoundHandler, IBindingList 
    {

	int			_BindAllowEdit;

	/// <summary>
	/// Stored as an int flag, 0 or 1, and read back as a bool.
	/// </summary>
	public	bool		BindAllowEdit
	{
		get
		{
			return(_BindAllowEdit != 0);
		}

		set
		{
			_BindAllowEdit = (value ? 1 : 0);
		}
	}

		
    	// Arguments for a Reset change notification.
    	public ListChangedEventArgs resetEvent;
    	// The event raised when the list changes.
    	public ListChangedEventHandler onListChanged;



	// Here when the associated APL variable changes.
    	internal override void OnChanged(int index, string name)
    	{
			// If this object has anyone listening
			// for notifications of changes, let them know.
			if (null != onListChanged)
			{
				// Every change is reported as a full Reset with index 0, so binders reread the
				// whole list however small the change was.
				ListChangedEventArgs args = new ListChangedEventArgs
				      ( ListChangedType.Reset , 0 );

				onListChanged(this, args);
			}

			// Runs even when nobody listens to ListChanged.
			DoCollectionChangedEvent();
    	}
		

		unsafe public DataBoundListHandler
		(
			sTelsalinInterfaces* _sdyalog,
			DATA_HANDLER_INFO* info
		) : base(
			_sdyalog,
			info->id,
			info->create,
			info->changed,
			info->canchange,
			new string((sbyte*)info->name)
		)
		{
			// New lists start read-only for cell edits until BindAllowEdit is set.
			_BindAllowEdit = 0;
		}

		/// <summary>
		/// Re-initialises an existing handler from fresh native info and, like the constructor,
		/// clears the edit flag first.
		/// </summary>
		unsafe public void Init
		(
			sTelsalinInterfaces* _sdyalog,
			DATA_HANDLER_INFO* info
		)
		{
			_BindAllowEdit = 0;
			HandlerInit
			(
				_sdyalog,
				info->id,
				info->create,
				info->changed,
				info->canchange,
				new string((sbyte*)info->name)
			);
		}

	/// <summary>
	/// Always reads as null, and writes are discarded.
	/// </summary>
	public object BoundValue
	{
	    get { return(null);}
	    set { }
	}

	internal override object Tag() {return(_name);}

	// Publicise the changed event.
	public virtual event ListChangedEventHandler ListChanged
	{
	    add { onListChanged += value; }
	    remove { onListChanged -= value; }
	}

	//
	// Implement IBindingList
	//

	// Edits to member cells are allowed when BindAllowEdit is set
	virtual public bool AllowEdit
	{
	    get { return(_BindAllowEdit != 0); }
	}

	// Bound APL lists cannot have new objects added 
	virtual public bool AllowNew
	{
	    get { return(false); }
	}

	// Bound APL lists cannot have objects removed
	virtual public bool AllowRemove
	{
	    get { return(false); }
	}

	// APL collections are never sorted
	virtual public bool IsSorted
	{
	    get { return(false); }
	}


	// APL collections signal changes.
	virtual public bool SupportsChangeNotification
	{
	    get { return(true); }
	}

	// Bound APL lists cannot be searched
	virtual public bool SupportsSearching
	{
   	    get { return(false); }
	}

	// Bound APL lists cannot be sorted
	virtual public bool SupportsSorting
	{
	    get { return(false); }
	}

	// Since bound lists cannot be sorted...
	virtual public ListSortDirection SortDirection
	{
	    get { return(ListSortDirection.Ascending); }
	}

	// Since bound lists cannot be sorted, there are no
	//  sort properties supported.
	virtual public PropertyDescriptor SortProperty
	{
	    get { return(null); }
	}

	// Bound APL lists do not support property indexes
	virtual public void AddIndex(PropertyDescriptor prop)
	{
	}

	// New Objects cannot be added to an APL bound list
	virtual public object AddNew()
	{
	    // Returns null to fit with AllowNew being false.
	    return(null);
	}

	// APL bound lists cannot be sorted
	virtual public void ApplySort
		(PropertyDescriptor property,
		ListSortDirection direction)
	{
	}

	// APL bound lists cannot be searched
	virtual public int Find(
		PropertyDescriptor property,
		object key)
	{
		// -1 means not found, which is what a binder expects when searching is unsupported.
		return(-1);
	}

	// APL bound lists cannot support indices
	virtual public void RemoveIndex(
		PropertyDescriptor property)
	{
	}

	// APL bound lists cannot support sorts
	virtual public void RemoveSort()
	{
	}

	
	//
	//
	// Implement IList
	//
	//
	virtual public bool IsFixedSize { get {return(false);} }

	/// <summary>
	/// Reports read-only although the indexer setter, Add, Insert, Remove and Clear still forward
	/// to the handler.
	/// </summary>
	virtual public bool IsReadOnly { get {return(true);} }

	virtual public object this[int index]
	{
		get {return HandlerGetItem(_name, index);}
		set {HandlerSetItem(_name,index,value);}
	}

	virtual public int Add(object value)
	{
            // Index -1 asks the handler to append.
            return(HandlerAdd(	_name,
					-1,
					value));
	}

	virtual public void Insert(int index,object value)
	{
            HandlerAdd(_name,index,value);
	}

	virtual public void Remove(object value)
	{
		// Index -1 means remove by value rather than by position.
		HandlerRemove(_name,-1,value);
	}

	virtual public void RemoveAt(int index)
	{
			HandlerRemove(_name,index,null);
	}

	virtual public void Clear()
	{
			// Clearing is a replace of the whole named item with null.
			HandlerReplace(_name,null);
	}

	virtual public bool Contains(object value)
	{
			return(-1 != HandlerIndexOf(value));
	}


	virtual public int IndexOf(object value)
	{
			return(HandlerIndexOf(value));
	}

	/// <summary>
	/// Empty hook, called after each change notification; subclasses may override it.
	/// </summary>
	virtual public void DoCollectionChangedEvent()
	{
	}
	//
	//
	// Implement ICollection
	//
	//
	virtual public int Count
	{
	    // Returns the handler's cached count, which the enumerator copies when it is created.
	    get { return(_count); }
	}

	virtual public bool IsSynchronized
	{
	    get { return(false); }
	}

	virtual public object SyncRoot
	{
	    get { return(this); }
	}

	virtual public void CopyTo(Array array, int index)
	{
	}

	//
	//
	// Implement IEnumerable
	//
	//
	virtual public IEnumerator GetEnumerator()
	{
		// The count is taken now, so the enumerator does not follow later changes in size.
		return(new DataEnumerator(Count,this));
	}

    }
}
