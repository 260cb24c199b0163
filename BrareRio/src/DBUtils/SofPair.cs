namespace BrareRio.DBUtils
{
	/// <summary>
	/// Two values kept together, both settable.
	/// </summary>
	public class SofPair<T1, T2>
	{
		public SofPair()
		{
		}

		public SofPair(T1 first, T2 second)
		{
			First = first;
			Second = second;
		}

		public T1 First { get; set; }

		public T2 Second { get; set; }
	}
}
