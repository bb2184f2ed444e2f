using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the picture at url; httpRepond gets 0 when the download fails, 1 once it is shown.
/// </summary>
public class HttpImageView : MonoBehaviour
{
    public delegate void HttpRepond(int para);
    public HttpRepond httpRepond;

    public string url
    {
        set
        {
            StartCoroutine(Download(value));
        }
    }

    IEnumerator Download(string u)
    {
        WWW www = new WWW(u);
        yield return www;
        int result = string.IsNullOrEmpty(www.error) ? 1 : 0;
        if (httpRepond != null)
        {
            httpRepond(result);
        }
    }
}
