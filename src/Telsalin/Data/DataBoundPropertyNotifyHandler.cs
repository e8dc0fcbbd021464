/*
 * A bound data handler that reports changes through INotifyPropertyChanged and describes its bound
 * properties through ICustomTypeDescriptor. The constructor passes the info's id, callbacks and
 * name to DataBoundHandler, then builds _props from the type saved under info->type, or from
 * object when that id is 0, together with info->names. When the base calls OnChanged,
 * PropertyChanged subscribers receive the changed name. Binding code that asks for properties
 * receives that same _props collection, and its first entry serves as the default property.
 */
using System;
using System.ComponentModel;

namespace Telsalin.Data
{
    using PDC = PropertyDescriptorCollection;

    // Base class for dynamically bound memberwise and
    // memberless objects
    public partial class DataBoundPropertyNotifyHandler : DataBoundHandler,
	      INotifyPropertyChanged, ICustomTypeDescriptor
    {
	    public virtual event PropertyChangedEventHandler PropertyChanged
	    {
		    add
		    {
			    onPropertyChanged += value;
		    }
		    remove
		    {
			    onPropertyChanged -= value;
		    }
	    }

	    private PropertyChangedEventHandler onPropertyChanged;
	    
	    internal PDC _props;
	    
	    internal unsafe DataBoundPropertyNotifyHandler
                (
			sTelsalinInterfaces* _sdyalog,
			DATA_HANDLER_INFO* info
		) : base
		(
			_sdyalog,
			info->id,
			info->create,
			info->changed,
			info->canchange,
			new string((sbyte*)info->name)
		)
	    {

		Type t;

		if (0 != info->type)
		    t = (Type)APL.GetSavedObject(info->type);
			else
			    t = typeof(object);

		// &info->names is the address of a field inside the native struct, so info must stay valid
		// for the duration of this call.
		_props = GetMyProperties(	t,
					&info->names);
	    }

	    
		internal void OnPropertyChanged(string name)
		{
		    if (	null != onPropertyChanged)
		    {
			    onPropertyChanged
				    (
				        this,
	    				new PropertyChangedEventArgs(name)
				    );
		    }
		}


		/// <summary>
		/// Raises the same event as OnPropertyChanged; with no subscribers nothing happens, and
		/// index is not used.
		/// </summary>
		internal override void OnChanged(int index, string name)
		{
			if (	null != onPropertyChanged)
			{
					onPropertyChanged
					(
						this,
						new PropertyChangedEventArgs(name)
					);

			}
		}

	    internal override object Tag() {return(_name);}


	    //
	    // ICustomTypeDescriptor...
	    //
	    virtual public AttributeCollection GetAttributes()
	    {
	    	return(AttributeCollection.Empty);
	    }

	    virtual public string GetClassName()
		{
				return(null);
		}

	    virtual public string GetComponentName()
		{
				return(null);
		}

	    virtual public TypeConverter GetConverter()
		{
				return(null);
		}

	    virtual public EventDescriptor GetDefaultEvent()
		{
				return(null);
		}

	    virtual public object GetEditor(Type editorBaseType)
		{
				return(null);
		}

	    virtual public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
				return(EventDescriptorCollection.Empty);
		}
		
 	    virtual public EventDescriptorCollection GetEvents()
		{
				return(EventDescriptorCollection.Empty);
		}

	    /// <summary>
	    /// Throws InvalidCastException for descriptors that are not TelsalinPropertyDescriptor.
	    /// </summary>
	    virtual public object GetPropertyOwner(PropertyDescriptor pd)
		{
				return(((TelsalinPropertyDescriptor)pd)
									.GetOwner());
		}

	    virtual public PropertyDescriptorCollection GetProperties()
		{

				return(	_props);
		}

	    virtual public PropertyDescriptorCollection
							GetProperties
					(Attribute[] attributes)
		{
				// The attributes filter is ignored, so filtered and unfiltered requests get the
				// same collection.
				return(	_props);
		}

	    virtual public PropertyDescriptor GetDefaultProperty()
		{
				// The first property, or null when there is none.
				return(	0 != _props.Count ? _props[0] : null);
		}

    }
}
