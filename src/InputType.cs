/// <summary>
/// How the paddle is moved. Tilt is the zero value, so a first start stores it.
/// </summary>
public enum InputType
{
		Tilt,
		Touch
}
