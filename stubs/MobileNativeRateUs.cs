// Stands in for the phone's native "rate us" dialog plugin: prints the title and answers with Answer.
using System;

public enum MNDialogResult { RATED, REMIND, DECLINED }

public class MobileNativeRateUs
{
	public static MNDialogResult Answer = MNDialogResult.REMIND;
	public event Action<MNDialogResult> OnComplete;
	string title;

	public MobileNativeRateUs(string title, string message)
	{
		this.title = title;
	}

	public void SetAndroidAppUrl(string url)
	{
	}

	public void Start()
	{
		Console.WriteLine(title);
		if (OnComplete != null)
			OnComplete(Answer);
	}
}
