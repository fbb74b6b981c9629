using UnityEngine;

/**
 * This inherited class should be used for Banners.
 */
public abstract class RevMobBanner
{
	/**
	 * Show a banner ad.
	 */
	public abstract void Show();

	/**
	 * Hide a previously shown banner ad.
	 */
	public abstract void Hide();

	/**
	 * Release an opened banner. Release calls Hide() first.
	 */
	public virtual void Release()
	{
		// By default, releasing a banner just hides it. Subclasses may add more.
		Hide();
	}
}

/// <summary>
/// Popups follow the same contract as banners.
/// </summary>
public abstract class RevMobPopup
{
	/**
	* Show a popup ad.
	*/
	public abstract void Show();

	/**
	 * Hide a previously shown popup ad.
	 */
	public abstract void Hide();

    /**
	 * A previously opened ad will be released. Release calls Hide().
	 */
	public virtual void Release()
	{
		Hide();
	}
}

/**
 * Use this interface for links.
 */
public abstract class RevMobLink
{
	/**
	 * Open ad on store.
	 */
	public abstract void Open();

	/**
	 * Close opened ad.
	 */
	public abstract void Cancel();

	/**
	 * Close opened ad.
	 */
	public virtual void Release()
	{
		// Releasing a link cancels it by default.
		Cancel();
	}
}
