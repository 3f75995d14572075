// Stand-in for the 2DxFX sprite shader components: no rendering; each class is an empty component that
// CFxManager adds and toggles through enabled. m_bIsAutoPlay is the one member the game sets.
using UnityEngine;

public class _2dxFX_4Gradients : MonoBehaviour
{
}
public class _2dxFX_Additive : MonoBehaviour
{
}
public class _2dxFX_BlackHole : MonoBehaviour
{
}
public class _2dxFX_Blood : MonoBehaviour
{
}
public class _2dxFX_Blur : MonoBehaviour
{
}
public class _2dxFX_BurningFX : MonoBehaviour
{
	public bool m_bIsAutoPlay;
}
public class _2dxFX_ColorRGB : MonoBehaviour
{
}
public class _2dxFX_CompressionFX : MonoBehaviour
{
}
public class _2dxFX_DesintegrationFX : MonoBehaviour
{
}
public class _2dxFX_DestroyedFX : MonoBehaviour
{
}
public class _2dxFX_Fire : MonoBehaviour
{
}
public class _2dxFX_FireAdditive : MonoBehaviour
{
}
public class _2dxFX_Frozen : MonoBehaviour
{
}
public class _2dxFX_GoldFX : MonoBehaviour
{
}
public class _2dxFX_GoldenFX : MonoBehaviour
{
	public bool m_bIsAutoPlay;
}
public class _2dxFX_GrayScale : MonoBehaviour
{
}
public class _2dxFX_Heat : MonoBehaviour
{
}
public class _2dxFX_Ice : MonoBehaviour
{
}
public class _2dxFX_IcedFX : MonoBehaviour
{
}
public class _2dxFX_Jelly : MonoBehaviour
{
}
public class _2dxFX_Lightning : MonoBehaviour
{
}
public class _2dxFX_LightningBolt : MonoBehaviour
{
}
public class _2dxFX_Liquid : MonoBehaviour
{
}
public class _2dxFX_Liquify : MonoBehaviour
{
}
public class _2dxFX_MetalFX : MonoBehaviour
{
}
public class _2dxFX_Negative : MonoBehaviour
{
}
public class _2dxFX_Noise : MonoBehaviour
{
}
public class _2dxFX_NoiseAnimated : MonoBehaviour
{
}
public class _2dxFX_Outline : MonoBehaviour
{
}
public class _2dxFX_Pixel : MonoBehaviour
{
}
public class _2dxFX_PlasmaRainbow : MonoBehaviour
{
}
public class _2dxFX_PlasmaRainbow_Color : MonoBehaviour
{
}
public class _2dxFX_PlasmaShield : MonoBehaviour
{
}
public class _2dxFX_SandFX : MonoBehaviour
{
}
public class _2dxFX_Shiny_Reflect : MonoBehaviour
{
}
public class _2dxFX_StoneFX : MonoBehaviour
{
}
public class _2dxFX_Waterfall : MonoBehaviour
{
}
