/// <summary>
/// The Android notch (display cutout) agent; what the scripts reach of it is the callback type that
/// reports the cutout: whether the device has a notch, whether it is shown, and its width and height.
/// </summary>
public class AndroidNotchAgent
{
	public delegate void UpdateNotchCallBack(bool hasNotch, bool isShow, int width, int height);
}
