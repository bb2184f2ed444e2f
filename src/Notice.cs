using System;
using System.Collections.Generic;

/// <summary>
/// One notice from the server: a picture at url; time is in days ago.
/// </summary>
public class Notice
{
    public string _id;
    public string title;
    public string noticeName;
    public string url;
    public int time;

    public bool readNoticeItemData(Dictionary<string, object> dict)
    {
        try
        {
            _id = dict["_id"].ToString();
            title = dict["title"].ToString();
            noticeName = dict["noticeName"].ToString();
            url = dict["url"].ToString();
            time = Convert.ToInt32(dict["time"]);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
