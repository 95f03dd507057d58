/// <summary>
/// Development switches; all off in a normal build.
/// </summary>
public static class Test
{
	public static bool TempTest = false;
}
