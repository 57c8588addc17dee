namespace solvilor
{
	/// <summary>
	/// The game's int value: converts to and from int, and prints as the number.
	/// </summary>
	public struct MInt
	{
		private int value;

		public static implicit operator MInt(int v)
		{
			MInt m;
			m.value = v;
			return m;
		}

		public static implicit operator int(MInt m)
		{
			return m.value;
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}
}
