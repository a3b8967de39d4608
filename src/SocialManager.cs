/*
 * Wraps the SandboxPlaySDK client. Start initialises it and, if the user is already authorized,
 * logs in again and logs the result. Scores are submitted only when authorized, and the callback
 * ignores the outcome. ShowLeaderboard starts authorization instead when the user is not yet
 * authorized.
 */
using UnityEngine;
using SandboxPlaySDK;
using SandboxPlaySDK.SBP;

public class SocialManager : MSingleton<SocialManager>
{

    private void Start()
    {
        SBP sbp = SBP.Instance;
        sbp.Init(true, true);
        if (sbp.IsAuthorized())
        {
            sbp.Relogin(delegate (Error error)
            {
                if (error != null)
                    Debug.Log("GameManager. Cannot relogin nooo " + error.title);
                else
                    Debug.Log("GameManager. Relogin new Access token: " + sbp.GetAToken);
            });

        }
    }

    public void Authorize()
    {
        SBP.Instance.Authorize(delegate (Error error)
        {
            if (error != null)
                Debug.Log("GameManager. Authorize callback error: " + error.title);
            else
                Debug.Log("GameManager. Authorize callback success");
        });
    }
    public void ReportScore(int score)
    {
        if (SBP.Instance.IsAuthorized())
        {
            SBP.Instance.SubmitScore(score, delegate (object o, Error error) { });
        }
    }


    public void ShowLeaderboard()
    {
        if (SBP.Instance.IsAuthorized())
        {
            SBP.Instance.OpenLeaderboard();
        }
        else
            Authorize();

    }
}
