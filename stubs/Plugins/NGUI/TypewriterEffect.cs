// Stand-in for NGUI 2.x TypewriterEffect: shows the label's text one character a frame at most
// charsPerSecond, then removes itself.
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 40;

    UILabel mLabel;
    string mText;
    int mOffset;
    float mNextChar;

    void Update()
    {
        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
            mText = mLabel.text;
        }
        if (mOffset < mText.Length)
        {
            if (mNextChar <= Time.time)
            {
                mNextChar = Time.time + 1f / charsPerSecond;
                mLabel.text = mText.Substring(0, ++mOffset);
            }
        }
        else
        {
            Destroy(this);
        }
    }
}
