namespace Vector.UtilityFunctions.Tests
{
	/// <summary>A data row for the grids and tree lists of the tests.</summary>
	public class TestRow
	{
		public string Text { get; set; }
		public bool Flag { get; set; }
		public string Other { get; set; }
	}
}
