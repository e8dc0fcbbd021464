/*
 * Describes one named property of a bound handler for the ComponentModel binding layer. Reads and
 * writes do not use the stored _handler: GetValue casts the component to DataBoundHandler and asks
 * for the item under this name at index -1. SetValue and ResetValue replace that item, and
 * ResetValue passes null as the new value. SetValue then notifies value-changed listeners for that
 * component.
 */
using System;
using System.ComponentModel;

namespace Telsalin.Data
{
    // Descriptor for a property of a databound object
    public class TelsalinPropertyDescriptor : PropertyDescriptor
    {
	private object _owner;
	private DataBoundHandler _handler;
	private string _name;
	private Type _type;
	
	public TelsalinPropertyDescriptor(	string name,
		 						DataBoundHandler handler,
								object owner,
								Type type) : base(name,null)
	{
	    _owner = owner;
	    _name = name;
	    _handler = handler;
	    _type = type;
	}

	/// <summary>
	/// This constructor leaves _owner, _handler, _name and _type at null, so GetOwner, PropertyType
	/// and DisplayName return null for descriptors built this way.
	/// </summary>
	public TelsalinPropertyDescriptor(MemberDescriptor mdesc) : base (mdesc,null)
	{
	}

	public object GetOwner()
	{
	    return(_owner);
	}

	protected override Attribute[] AttributeArray
	{
	    get
	    {
		return(null);
	    }
	}
	
	public override AttributeCollection Attributes
	{
		// AttributeArray is null here, so each read builds a new, empty collection.
		get{return(new AttributeCollection(AttributeArray));}
	}


	public override String Category
	{
	    get
	    {
		return(null);
	    }
	}

	public override Type ComponentType
	{
	    get
	    {
		// Taken from the owner object's runtime type, not from the component passed to GetValue or
		// SetValue.
		return(_owner.GetType());
	    }
	}

	public override TypeConverter Converter
	{
	    get
	    {
		return(null);
	    }
	}
	
	public override String Description
	{
	    get
	    {
		return("Generic Telsalin Property");
	    }
	}

	public override bool DesignTimeOnly
	{
	    get
	    {
		return(false);
	    }
	}

	public override bool IsLocalizable
	{
	    get
	    {
		return(false);
	    }
	}
	
	public override bool IsReadOnly
	{
	    get
	    {
		return(false);
	    }
	}

	public override bool SupportsChangeEvents
	{
	    get
	    {
		return(true);
	    }
	}

	public DesignerSerializationVisibility SerializationVisibility
	{
	    get
	    {
		return(DesignerSerializationVisibility.Hidden);
	    }
	}
 
	public override Type PropertyType
	{
	    get
	    {
		return(_type);
	    }
	}
	
	public override string DisplayName
	{
	    get
	    {
		return(_name);
	    }
	}

	public override bool IsBrowsable
	{
	    get
	    {
		return false;
	    }
	}

	public override bool CanResetValue(object component)
	{
	    return false;
	}
	
	public override object GetValue(object component)
	{
	    return(((DataBoundHandler)component)
						.HandlerGetItem(_name,-1));
	}

	public override void ResetValue(object component)
	{
	    ((DataBoundHandler)component)
		    .HandlerReplace(_name,null);
	}
	
	public override void SetValue(	object component,
							object value)
	{
	    
	    ((DataBoundHandler)component)
		    .HandlerReplace(_name,value);

	    // Notifies handlers registered through AddValueChanged for this component, passing null
	    // event arguments.
	    OnValueChanged(component, null);
	}

	public override bool ShouldSerializeValue(object component)
	{
	    return(false);
	}
    }
}
