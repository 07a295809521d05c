/*
 * Holds one OlxUserData value, exposed through a plain get/set property.
 */
using System.Diagnostics;

namespace Obsalin;

public class OlxUser
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private OlxUserData _data;

	public OlxUserData data
	{
		get
		{
			return _data;
		}
		set
		{
			_data = value;
		}
	}
}
