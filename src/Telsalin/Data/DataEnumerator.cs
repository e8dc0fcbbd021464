using System.Collections;

namespace Telsalin.Data
{
    /// Implement a simple, APL-Data object enumerator.
    public class DataEnumerator : IEnumerator
    {
	private object	current;	// Current item
	private int	index;	// index of current item
	private int	count;	// item count
	private DataBoundHandler handler;	// the bound handler

	// Constructor
        internal DataEnumerator(	int _count,
					DataBoundHandler _handler)
        {
			count = _count;
			handler = _handler;
			Reset();
	}

	/// The current item
	virtual public object Current
	{
		get
		{
			// Fetches lazily and caches; an item that really is null is fetched again on each
			// read.
			if (null == current)
			{
				current = handler.HandlerGetItem(handler._name,index);
			}

			return(current);
		}
	}

	/// Move to the next item
	virtual public bool MoveNext()
	{
		// Index is capped at count, so a finished enumerator stays finished: with count 3, index
		// moves 0,1,2,3 and then stays at 3 returning false.
		index = ((count < index + 1)
			? count
			: index + 1);

		current = null;
		return(index < count);
	}

	/// forget where you are
	virtual public void Reset()
	{
		// -1 puts the enumerator before the first item, so the first MoveNext lands on index 0.
		index = -1;
		current = null;
	}
    }
}
