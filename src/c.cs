/// <summary>
/// Declares an empty class whose public constructor takes no arguments and does nothing.
/// </summary>
class c {
	public c ()
	{
	}
}
