// Stand-in for the payment SDK's info request: prints what it would send.
using UnityEngine;

public class PayUtils
{
    static PayUtils instance;

    public static PayUtils Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PayUtils();
            }
            return instance;
        }
    }

    public void sdkInfoReq()
    {
        Debug.Log("PayUtils: SDK info request");
    }
}
