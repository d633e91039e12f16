/*
 * Drives an orbit camera that circles a smoothly followed point, using one-finger drags to rotate
 * and two-finger pinches to zoom, with a decaying random shake on top. Press, Move and Release
 * track up to two finger ids and change yaw, pitch and distance in _position. Each Update then
 * clamps those values, eases the followed point toward the target and places the transform. The
 * static Shake methods reach the instance registered in Awake. A first-finger touch that never
 * rotated or zoomed is sent on as a click when bombs can be set up.
 */
using UnityEngine;
using System;

[Serializable]
public class InGameCamera : AMInputElementBase
{
    public  Transform     currentTarget;

    private Vector3       _currentTargetPosition;
    /// <summary>
    /// x holds yaw in degrees, y holds pitch in degrees and z holds the distance from the followed
    /// point.
    /// </summary>
    private Vector3       _position;
    private float         _yMinLimit;
    [NonSerialized]
    private static InGameCamera _this;
    /// <summary>
    /// Seconds of shake left; the same value also sets the offset size, so the shake fades out.
    /// </summary>
    private float         _shakeTime;
    /// <summary>
    /// -1 means no finger is held in that slot.
    /// </summary>
    private int           _firstFingerId;
    private int           _secondFingerId;
    private Vector2       _firstFingerPosition;
    private Vector2       _secondFingerPosition;
    private bool          _wasRotateOrZoom;
    private Vector2       _startTouchPosition;
    public InGameCamera () {
        this._currentTargetPosition = Vector3.zero;
        // Starts halfway between the minimum and maximum distance.
        this._position = new Vector3( 0, 0, ( CONST.CAMERA_DISTANCE_MIN + CONST.CAMERA_DISTANCE_MAX ) * 0.5f );
        this._yMinLimit = -60;
        this._firstFingerId = -1;
        this._secondFingerId = -1;
        this._firstFingerPosition = Vector2.zero;
        this._secondFingerPosition = Vector2.zero;
        this._startTouchPosition = Vector2.zero;
    }//Constructor
    static InGameCamera () {
        _this = null;
    }//Constructor

    public virtual void Update () {
        // A negative delta raises the distance, zooming out. With a deltaTime of 0.02 and a width
        // of 1000, it adds 4/1000*10 = 0.04 per frame.
        if ( LevelGame.IsDestruction() && LevelGame.IsAeroBomb() ) ZoomCamera( -Time.deltaTime * 200 );
        UpdatePosition();
        SetPosition();
    }//Update

    public virtual void UpdatePosition () {
        // Wraps yaw by one turn, once per frame, when it leaves ±360.
        if ( !( this._position.x >= -360 ) ) this._position.x += 360;
        if ( !( this._position.x <= 360 ) )  this._position.x -= 360;

        // Camera height is target.y + z*sin(pitch), so this floor keeps it at CAMERA_MIN_HEIGHT or
        // above. With a target y of 3, a minimum height of 1 and a distance of 4, asin(0.5) gives
        // a limit of -30 degrees.
        this._yMinLimit = -Mathf.Asin ( Mathf.Max ( this._currentTargetPosition.y - CONST.CAMERA_MIN_HEIGHT, 0 ) / this._position.z ) * 180 / Mathf.PI;
        this._yMinLimit = Mathf.Max ( this._yMinLimit, -CONST.CAMERA_Y_MAX );
        this._position.y = Mathf.Clamp ( this._position.y, this._yMinLimit, CONST.CAMERA_Y_MAX );
        // Exponential smoothing factor that doesn't depend on frame rate; 1 - speed is the
        // fraction of the gap closed this frame.
        var speed = Mathf.Exp ( -CONST.CAMERA_SWITCH_TARGET_SPEED * Time.deltaTime );
        if ( currentTarget != null ) this._currentTargetPosition = speed * this._currentTargetPosition + ( 1.0f - speed ) * currentTarget.position;
        else this._currentTargetPosition = speed * this._currentTargetPosition + ( 1.0f - speed ) * new Vector3 ( 0, Mathf.Max ( HeightPlaneClass.GetValue () * 0.5f, 0.5f ), 0 );
        // Shrinks the distance as the followed point moves away from the origin in x and y.
        this._position.z = Mathf.Min ( this._position.z, CONST.CAMERA_DISTANCE_MAX - Mathf.Sqrt ( this._currentTargetPosition.x * this._currentTargetPosition.x + this._currentTargetPosition.y * this._currentTargetPosition.y ) );
    }//UpdatePosition

    protected virtual void SetPosition () {
        Quaternion rotation = transform.rotation;
        rotation.eulerAngles = new Vector3 ( this._position.y, this._position.x, 0 );
        transform.rotation = rotation;
        // Steps back from the origin along the view direction by the distance, then moves to the
        // followed point.
        transform.position = transform.rotation * new Vector3 ( 0, 0, -this._position.z );
        transform.position += this._currentTargetPosition;
        if ( this._shakeTime > 0 ) {
            this._shakeTime -= Time.deltaTime;
            // Random.value is in 0..1, so the offset only goes up and right. Its size is at most
            // half the remaining time, for example 0.15 per axis at 0.3 s.
            transform.position += ( UnityEngine.Random.value * transform.up + UnityEngine.Random.value * transform.right ) * this._shakeTime * 0.5f;
        }//if no
    }//SetPosition

    public virtual void SetStartPosition ( CameraStartPosition cameraStartPosition ) {
        if ( cameraStartPosition == null ) cameraStartPosition = new CameraStartPosition ( 0, 0, 5, 0 );
        this._position.x = cameraStartPosition.x;
        this._position.y = cameraStartPosition.y;
        this._position.z = cameraStartPosition.distance;
        // Sets the followed point directly instead of easing, so the camera starts in place
        // without sliding.
        this._currentTargetPosition = new Vector3 ( 0, cameraStartPosition.height, 0 );
        SetPosition ();
    }//SetStartPosition

    private void RotateCamera ( Vector2 deltaPosition ) {
        // Scales pixels so that a drag across the full screen width turns 360 degrees; x drives
        // yaw and y drives pitch.
        deltaPosition *= 360 / AMInputManager.dimentions.x;
        this._position += ( Vector3 )deltaPosition;
    }//RotateCamera

    private void ZoomCamera ( float deltaDistance ) {
        // A spread in pixels is scaled by screen width, and spreading the fingers shortens the
        // distance. With a width of 1000, spreading by 100 px reduces the distance by 1.
        this._position.z = Mathf.Clamp ( this._position.z - deltaDistance / AMInputManager.dimentions.x * 10, CONST.CAMERA_DISTANCE_MIN, CONST.CAMERA_DISTANCE_MAX );
    }//ZoomCamera

    public virtual void Awake () {
        _this = this;
    }//Awake

    public virtual void OnDestroy () {
        _this = null;
    }//OnDestroy

    public static void Shake () {
        // Max keeps a longer shake that is already running.
        if ( _this != null ) _this._shakeTime = Mathf.Max ( 0.3f, _this._shakeTime );
        iPhoneUtils.Vibrate ();
    }//Shake

    public static void BigShake () {
        if ( _this != null ) _this._shakeTime = Mathf.Max ( 1, _this._shakeTime );
        iPhoneUtils.Vibrate ();
    }//BigShake

    public override bool Press ( int fingerId, Vector2 position ) {
        if ( this._firstFingerId < 0 ) {
            if ( ( inputManager as InGameMenu ).CanSetupBomb () ) {
                BombClass bomb = default ( BombClass );
                if ( Tutorial.CanMoveBomb () ) bomb = BombClass.GetBomb ( AMInputManager.GetRay ( position ) );
                // Returning false leaves the touch to the bomb drag instead of the camera.
                if ( bomb != null ) { ( inputManager as InGameMenu ).StartMoveBomb ( bomb, fingerId, position ); return false; }
            }//if yes
            if ( ( inputManager as InGameMenu ).CanRotateCamera () ) {
                this._firstFingerId = fingerId;
                this._firstFingerPosition = position;
                this._startTouchPosition = position;
            } else return false;
        } else {
            if ( this._secondFingerId < 0 && ( inputManager as InGameMenu ).CanZoomCamera () ) {
                this._secondFingerId = fingerId;
                this._secondFingerPosition = position;
                // Marks the gesture so the later release is not taken for a tap.
                this._wasRotateOrZoom = true;
            } else return false;
        }//if else
        return true;
    }//Press

    public override bool Move ( int fingerId, Vector2 position, Vector2 previousPosition ) {
        if ( this._secondFingerId >= 0 ) {
            // Pinch span before this move, compared with the new span to get the zoom delta.
            float lastLength = ( this._secondFingerPosition - this._firstFingerPosition ).magnitude;
            float curLength = 0;
            if ( this._secondFingerId == fingerId ) {
                curLength = ( position - this._firstFingerPosition ).magnitude;
                this._secondFingerPosition = position;
            } else if ( this._firstFingerId == fingerId ) {
                curLength = ( this._secondFingerPosition - position ).magnitude;
                this._firstFingerPosition = position;
            } else {
                // A third finger is not handled.
                return false;
            }//if else
            ZoomCamera ( curLength - lastLength );
            return true;
        } else {
            if ( this._firstFingerId >= 0 ) {
                // Until a drag starts, movement within 1.5% of screen height from the first touch
                // is absorbed, so jitter still counts as a tap. With a height of 1000, that is 15
                // px.
                if ( !this._wasRotateOrZoom && !( ( position - this._startTouchPosition ).sqrMagnitude > ( Screen.height * 0.015f ) * ( Screen.height * 0.015f ) ) ) return true;
                if ( this._firstFingerId == fingerId ) {
                    this._wasRotateOrZoom = true;
                    this._firstFingerPosition = position;
                    RotateCamera ( position - previousPosition );
                    return true;
                }//if yes
            }//if yes
            return false;
        }//if else
    }//Move

    public override bool Stay ( int fingerId, Vector2 position ) {
        return true;
    }//Stay

    public override void Release ( int fingerId, Vector2 position, Vector2 previousPosition ) {
        if ( this._secondFingerId >= 0 ) {
            if ( this._secondFingerId == fingerId ) {
                this._secondFingerId = -1;
                this._secondFingerPosition = Vector2.zero;
            } else if ( this._firstFingerId == fingerId ) {
                // Lifting the first finger promotes the second one so rotation can continue;
                // _wasRotateOrZoom stays set, so no click follows.
                this._firstFingerId = this._secondFingerId;
                this._firstFingerPosition = this._secondFingerPosition;
                this._secondFingerId = -1;
                this._secondFingerPosition = Vector2.zero;
            }//if else
        } else if ( this._firstFingerId >= 0 && this._firstFingerId == fingerId ) {
            this._firstFingerId = -1;
            this._firstFingerPosition = Vector2.zero;
            // Clicks only if the touch never rotated or zoomed, then hands control back through
            // inputManager.Reset.
            if ( !this._wasRotateOrZoom && ( inputManager as InGameMenu ).CanSetupBomb () ) ( inputManager as InGameMenu ).Click ( AMInputManager.GetRay ( position ) );
            inputManager.Reset ( this );
        }//if else
    }//Release

    /// <summary>
    /// Clears both finger slots and the gesture flag.
    /// </summary>
    public override void Reset () {
        this._firstFingerId = -1;
        this._firstFingerPosition = Vector2.zero;
        this._secondFingerId = -1;
        this._secondFingerPosition = Vector2.zero;
        this._wasRotateOrZoom = false;
    }//Reset
}//InGameCamera
