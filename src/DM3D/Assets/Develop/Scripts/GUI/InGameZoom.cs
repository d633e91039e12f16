/*
 * Shows a zoomed inset of a bomb. Init fits zoomCamera's viewport inside this frame, UpdateShow
 * activates the frame and sets the bomb to follow, and Update eases the look point toward the bomb
 * from the main camera's position.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameZoom : AMInputElementGuiTexture3x3Hole
{
    public Camera zoomCamera;

    public Camera mainCamera;

    private Vector3 _targetPosition;
    private Vector3 _pos;

    public InGameZoom()
    {
        _targetPosition = Vector3.zero;
        _pos = Vector3.zero;
    }

    public override void Init(Vector2 position, Vector2 size, int depth)
    {
        base.Init(position, size, depth);
        // Viewport in normalized screen units, 4 pixels inside each frame edge. _center is
        // measured from the screen center, hence the 0.5 offsets.
        var rect = new Rect(0.5f + (_center.x - (this.size.x - 8) * 0.5f) / AMInputManager.dimentions.x,
                            0.5f - (_center.y + (this.size.y - 8) * 0.5f) / AMInputManager.dimentions.y,
                            (this.size.x - 8) / AMInputManager.dimentions.x, (this.size.y - 8) / AMInputManager.dimentions.y);
        zoomCamera.rect = rect;
    }

    public virtual void UpdateShow(bool onBeam, BombClass bomb)
    {
        // bomb must be non-null when onBeam is true; on first show, the look point jumps straight
        // to it.
        if (onBeam && !gameObject.active)
        {
            gameObject.SetActiveRecursively(true);
            _pos = bomb.transform.position;
        }
        if (bomb != null)
        {
            _targetPosition = bomb.transform.position;
        }
    }

    public virtual void Update()
    {
        // Frame-rate independent easing of the look point toward the bomb.
        var k = Mathf.Exp(-CONST.CAMERA_SWITCH_TARGET_SPEED * Time.deltaTime);

        _pos = k * _pos + (1 - k) * _targetPosition;
        zoomCamera.transform.position = mainCamera.transform.position;
        zoomCamera.transform.LookAt(_pos);
        // Field of view narrows with distance: at 0.85 units it is 45 degrees.
        zoomCamera.fieldOfView = (180f / Mathf.PI) * Mathf.Atan(0.85f / (_pos - mainCamera.transform.position).magnitude);
    }
}
