/*
 * Base class for ad providers: each ad format has virtual Fetch, Has and Show methods (banner and
 * content stream also have Hide) that do nothing or report no ad, so a subclass overrides only the
 * formats it supports and managers can call any of them on any provider.
 */
using UnityEngine;

public class DMADFrame : MonoBehaviour {
	public virtual void FetchBannerAD () {}
	/// <summary>
	/// Returning false here makes the managers' round-robin loops skip providers that do not
	/// override the format.
	/// </summary>
	public virtual bool HasBannerAD () { return false; }
	public virtual void ShowBannerAD () {}
	public virtual void HideBannerAD () {}

	public virtual void FetchContentStream () {}
	public virtual bool HasContentStream () { return false; }
	public virtual void ShowContentStream () {}
	public virtual void HideContentStream () {}

	public virtual void FetchInterstitial () {}
	public virtual bool HasInterstitial () { return false; }
	public virtual void ShowInterstitial () {}

	public virtual void FetchMoreGames () {}
	public virtual bool HasMoreGames () { return false; }
	public virtual void ShowMoreGames () {}

	public virtual void FetchRewardList () {}
	public virtual bool HasRewardList () { return false; }
	public virtual void ShowRewardList () {}

	public virtual void FetchRewardVideo () {}
	public virtual bool HasRewardVideo () { return false; }
	public virtual void ShowRewardVideo () {}

	public virtual void FetchVideo () {}
	public virtual bool HasVideo () { return false; }
	public virtual void ShowVideo () {}

	public virtual void FetchSurvey () {}
	public virtual bool HasSurvey () { return false; }
	public virtual void ShowSurvey () {}
}
