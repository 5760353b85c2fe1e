namespace M2.Interfaces.TableControl
{
	/// <summary>
	/// Unknown is the first member, so its value is zero and it is also the default.
	/// </summary>
	public enum TableOrientation
	{
		Unknown,
		Horizontal,
		Vertical,
		Floor
	}
}
