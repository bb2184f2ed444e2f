/*
 * Fills a mail message's fields from a key-value dictionary, turning every value but time into a
 * string, and returns true on success or false on any failure.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One mail message from the server; time is in days ago.
/// </summary>
public class Message
{
    public string _id;
    public string type;
    public string username;
    public string message;
    public string amount;
    public string items;
    public int time;

    public bool readMessageItemData(Dictionary<string, object> dict)
    {
        try
        {
            _id = dict["_id"].ToString();
            type = dict["type"].ToString();
            username = dict["username"].ToString();
            message = dict["message"].ToString();
            amount = dict["amount"].ToString();
            items = dict["items"].ToString();
            // Convert.ToInt32 takes a number or a numeric string; a missing key or a bad value
            // throws and is caught, and fields already assigned keep their new values.
            time = Convert.ToInt32(dict["time"]);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
