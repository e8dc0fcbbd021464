/*
 * Extends the property-notify data handler so that both Tag and the @ref property build a fresh
 * DataBoundNamespaceReference from the handler's _id and _token, instead of returning the name as
 * the base Tag does.
 */
using System.Windows.Forms;
using System.Reflection.Emit;

namespace Telsalin.Data
{
    public class DataBoundNamespace : DataBoundPropertyNotifyHandler
    {
        public unsafe DataBoundNamespace
        (
	        sTelsalinInterfaces* _sdyalog,
	        DATA_HANDLER_INFO* info
        ) : base
        (
	        _sdyalog,
	        info
        )
        {
        }

	    internal override object Tag() 
	    {
		    return(new DataBoundNamespaceReference(_id,_token));
	    }

	    public DataBoundNamespaceReference @ref
	    {
		    get
		    {
			    return(new DataBoundNamespaceReference(_id,_token));
		    }
	    }

	    /// <summary>
	    /// After the base fix-up, this copies the source's _props reference, so both objects share
	    /// one PropertyDescriptorCollection instance.
	    /// </summary>
	    protected void FixShallowCopy(DataBoundNamespace src)
	    {
		    base.FixShallowCopy(src);
		    _props = src._props;
	    }
    }
}
