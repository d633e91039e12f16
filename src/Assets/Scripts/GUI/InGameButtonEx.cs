/*
 * Button that shows a separate texture rectangle while disabled, by rewriting its mesh UVs.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameButtonEx : InGameButton {

    public Rect disableTextureRect;
    
    public override void Disable() {
    
        // The _disabled check makes repeated calls skip rebuilding the mesh.
        if(!_disabled) {
        
            _disabled = true;
            
            base.Disable();
            
            Set1x1MeshPartUV(disableTextureRect, 0);
            AssignMesh();
            
        }
    }
    
    public override void Enable() {
    
        if(_disabled) {
        
            _disabled = false;
            
            base.Enable();
            
            Set1x1MeshPartUV(textureRect, 0);
            AssignMesh();
        }
    }
    
}
