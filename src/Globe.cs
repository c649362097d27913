/// <summary>
/// Holds loadName as a static string shared without any instance.
/// </summary>
public class Globe
{
	public static string loadName;
}
