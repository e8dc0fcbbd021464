using System;
using System.ComponentModel;

namespace Telsalin.Data
{
    using PDC = PropertyDescriptorCollection;

    public partial class DataBoundPropertyNotifyHandler
    {
	    // One property of the given type for each name in the native
	    // list: each null-terminated, an empty name ending it.
	    unsafe internal PDC GetMyProperties(Type type, byte** names)
	    {
		    PDC props = new PDC(null);
		    byte* p = *names;

		    while (null != p && 0 != *p)
		    {
			    props.Add(new TelsalinPropertyDescriptor
				    (new string((sbyte*)p), this, this, type));
			    while (0 != *p)
				    p++;
			    p++;
		    }
		    return(props);
	    }
    }
}
