/*
 * Fades a GUI object and its direct children in over half a second each time it is enabled. When
 * visibleTime is positive, it also fades them out again over the last half second of that time.
 * Alpha is always derived from each element's baseColor, so the base colours themselves stay
 * unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeIn : MonoBehaviour {

    public float visibleTime=0;

    private AMInputElementGuiBase[]     _elements;
    private float                       _time;
    private float                       _visibleTime;

    
    public virtual void Awake() {
    
        var elements = new UnityScript.Lang.Array();
        // Collects the element on this object plus those on its immediate children only; deeper
        // descendants are not faded.
        if( (AMInputElementGuiBase)GetComponent(typeof(AMInputElementGuiBase)))
            elements.Add( (AMInputElementGuiBase)GetComponent(typeof(AMInputElementGuiBase)));
        
        foreach(Transform t in transform)
            if( (AMInputElementGuiBase)t.GetComponent(typeof(AMInputElementGuiBase)) != null)
                elements.Add( (AMInputElementGuiBase)t.GetComponent(typeof(AMInputElementGuiBase)));
        
        _elements =  (AMInputElementGuiBase[])elements.ToBuiltin(typeof(AMInputElementGuiBase));
                
        foreach(var o in _elements) {
        
            var color = o.baseColor;
            // Starts fully transparent so nothing flashes before the first Update.
            color.a = color.a*0;
            o.SetColor(color);
        }
    }
    
    public virtual void OnEnable() {
    
        _time = 1f;
        
        foreach(var o in _elements) {
        
            var color = o.baseColor;
            color.a = color.a*0;
            o.SetColor(color);
        }
        
        // A positive visibleTime restarts the display countdown on each enable; zero or less keeps
        // the elements visible with no fade-out.
        if(!(visibleTime <= 0) )
            _visibleTime = visibleTime;
    }
    
    public virtual void OnDissable() {
    
        
        _time = 0;
        
        foreach(var o in _elements) {
        
            var color = o.baseColor;
            color.a = color.a*0;
            o.SetColor(color);
        }
    }
    
    public virtual void Update() {
    
        if(!(_time <= 0)) {
            
            // _time falls at 2 per second, so the fade-in takes 0.5 s and alpha reaches half its
            // base value after 0.25 s.
            _time -= Time.deltaTime*2f;
            _time = Mathf.Max(_time, 0);
            
            foreach(var o in _elements) {
            
                var color = o.baseColor;
                color.a = color.a*(1-_time);
                o.SetColor(color);
            }
        }
        
        if(!(visibleTime <= 0) ) {
        
            // Once the countdown runs out, the else branch calls OnDissable every frame, keeping
            // the elements transparent until the next enable.
            if( !(_visibleTime <= 0) ) {
                
                _visibleTime -= Time.deltaTime;
                
                // In the last half second alpha is 2 × remaining time × base alpha; for example,
                // 0.25 s left gives half alpha.
                if( !(_visibleTime >= 0.5f) ) {
                    
                    foreach(var o in _elements) {
                    
                        var color = o.baseColor;
                        color.a = color.a*(2f*_visibleTime);
                        o.SetColor(color);    
                    }
                }
            } else
                OnDissable();
        }
    }

}
