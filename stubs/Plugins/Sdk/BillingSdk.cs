// Stand-in for the real-money billing SDK behind GlobalFunctions.DKPay: answers on the next frame,
// unpaid unless a test called SetPaidForTest(true).
using System;
using UnityEngine;

public static class BillingSdk
{
    static bool paid;

    public static void SetPaidForTest(bool value)
    {
        paid = value;
    }

    public static void Pay(int price, int id, string desc, int para, Action<bool> ios)
    {
        Debug.Log("BillingSdk: pay " + price + " for " + id + " " + desc + " (" + para + ")");
        NextFrame.Call(delegate
        {
            Debug.Log("BillingSdk: " + id + (paid ? " paid" : " not paid"));
            if (ios != null)
            {
                ios(paid);
            }
            else
            {
                GameObject.Find("UserData").SendMessage("DKOnPayResult", id + "|" + para + "|" + (paid ? 0 : 1));
            }
        });
    }
}
