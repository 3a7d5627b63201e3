using UnityEngine;

[ExecuteInEditModeAttribute]
public class UITiledSprite : UISlicedSprite {
    public UITiledSprite()
    {
    }
    
    /// <summary>
    /// Reports the tiled type, so NGUI draws this sliced sprite tiled.
    /// </summary>
    public override UISprite.Type type {
        get {
            return UISprite.Type.Tiled;
        }
    }
}
