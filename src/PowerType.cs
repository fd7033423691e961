/// <summary>
/// The power-up kinds. Each is named as its material in PowerUp.mList.
/// </summary>
public enum PowerType
{
		Expand,
		Slow
}
