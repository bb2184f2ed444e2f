/*
 * Moves a spawned coin toward a random spot near the right edge of the screen, then makes it drift
 * sideways and bob up and down. The coin's collider is turned on when it arrives.
 */
using UnityEngine;

public class TrapCoinAI : MonoBehaviour {
    private Transform _cachedTransform;
    public Transform cachedTransform {
        get {
            if (_cachedTransform == null) {
                _cachedTransform = transform;
            }
            return _cachedTransform;
        }
    }

    private Vector3 desPos;

    int mY = 2;
    int mX = 5;

    bool isMove = false;

    public void Start()
    {
        // Chooses a target between 1 and 99 units left of the camera's right edge, at a height
        // from 600 to 649.
        desPos = new Vector3( GameCamera.S.right - Random.Range( 1, 100 ), 600 + Random.Range( 0, 50 ) );
    }

    void Update()
    {
        if ( cachedTransform.position.x >= desPos.x - 40 && !isMove )
        {
            isMove = true;
            collider.enabled = true;
            // Range(-1, 1) on ints returns -1 or 0, so the sideways speed becomes 4 or 5.
            mX += Random.Range( -1, 1 );
        }

        if ( !isMove )
        {
            // Moves a tenth of the remaining offset each frame, so the approach slows as the coin
            // nears its target.
            cachedTransform.Translate( ( desPos - cachedTransform.position ) * 0.1f );
        }

        if ( isMove )
        {
            // The vertical step flips between +2 and -2, keeping the coin within 50 units of its
            // target height.
            if ( cachedTransform.position.y >= desPos.y + 50 )
            {
                mY = -2;
            }
            if ( cachedTransform.position.y <= desPos.y - 50 )
            {
                mY = 2;
            }
            cachedTransform.Translate( mX, mY, 0 );
        }
    }
}
