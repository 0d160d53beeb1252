// A controller that runs until it finishes, such as an action chain that the Manager ticks once hooked.
public class CtrlFinite : CtrlBase
{
	// ends this run; the Manager drops the chain
	public void finish ()
	{
		isTicking = false;
	}
}
