namespace M2.Interfaces.TableControl
{
	/// <summary>
	/// UNKNOWN is the first member, so its value is zero and it is also the default.
	/// </summary>
	public enum TableOrientation
	{
		UNKNOWN,
		HORIZONTAL,
		VERTICAL
	}
}
