/*
 * Attaches sprite effect components to its GameObject on demand, and SetFx leaves at most one
 * cached component enabled. Each effect value indexes a slot in a cache array. CreateShader fills
 * a slot with a new, disabled component the first time that effect is asked for. SetFx disables
 * every cached component before enabling the requested one. CreateAllShader fills every slot up
 * front instead, and two values share a component class with another value but get their own
 * instance with auto-play turned on.
 */
using UnityEngine;

public class CFxManager : MonoBehaviour {
    /// <summary>
    /// Values from GRADIENT (0) to STONEFX (38) are slot indices into m_Shaders, and MAX (39) sizes
    /// that array, so a new effect must be added before MAX. NONE is -1, has no slot and means no
    /// effect.
    /// </summary>
    public enum eFxType
    {
        NONE = -1,
        GRADIENT,
        BURNINGFX,
        BURNINGFXPLUS,
        FIRE,
        FIREADDITIVE,
        GOLDFX,
        GOLDENFX,
        GOLDENFXPLUS,
        GRAYSCALE,
        ICE,
        ICEDFX,
        JELLY,
        LIGHTNING,
        LIGHTNINGBOLT,
        METALFX,
        NEGATIVE,
        NOISE,
        NOISEAUTO,
        PLASMARAINBOW,
        PLASMARAINBOWEX,
        PLASMASHIELD,
        SHINYREFLECT,
        WATERFALL,
        OUTLINE,
        HEAT,
        ADDITIVE,
        BLACKHOLE,
        BLOOD,
        COMPRESSIONFX,
        DESNTEGRATIONFX,
        DESTROYEDFX,
        LIQUID,
        BLUR,
        FROZEN,
        LIQUIFY,
        PIXEL,
        SAND,
        COLORRGB,
        STONEFX,
        MAX
    }

    /// <summary>
    /// Starts as NONE, so the first SetFx with any real effect passes the same-type check.
    /// </summary>
    eFxType m_Type = eFxType.NONE;

    /// <summary>
    /// One cached component per effect; a null slot means that effect has not been created yet.
    /// </summary>
    MonoBehaviour[] m_Shaders = new MonoBehaviour[(int)eFxType.MAX];

    /// <summary>
    /// Read-only; m_Type is assigned only inside SetFx.
    /// </summary>
    public eFxType Type
    {
        get
        {
            return m_Type;
        }
    }

    public void SetFx(eFxType fx)
    {
        // Repeating the current type returns at once, so it neither disables the others nor
        // re-enables a component switched off elsewhere.
        if (fx == m_Type)
        {
            return;
        }

        m_Type = fx;

        // Every created component is switched off first; null slots are skipped because effects
        // are created lazily.
        for (int i = 0; i < m_Shaders.Length; ++i)
        {
            if (m_Shaders[i] == null)
            {
                continue;
            }

            // Disabling rather than destroying keeps the component cached for the next switch back
            // to that effect.
            m_Shaders[i].enabled = false;
        }

        // NONE is checked before CreateShader because it has no slot: indexing the array with -1
        // would throw.
        if (fx == eFxType.NONE)
        {
            return;
        }

        // Example: after SetFx(FIRE), SetFx(ICE) disables the FIRE component in slot 3, then
        // creates the ICE component in slot 9 if needed and enables it.
        CreateShader(fx).enabled = true;
    }

    /// <summary>
    /// Returns the cached component for an effect, creating it on first use; the caller decides
    /// when to enable it. type must be a real effect value, since NONE and MAX fall outside the
    /// array.
    /// </summary>
    public MonoBehaviour CreateShader(eFxType type)
    {
        // A second call for the same type returns the same component rather than adding another.
        if (m_Shaders[(int)type] != null)
        {
            return m_Shaders[(int)type];
        }

        switch (type)
        {
            // Every case adds the component to this GameObject and disables it immediately, so
            // creating an effect never displays it by itself.
            case eFxType.HEAT:
                // HEAT is value 24, so its component lives in slot 24 even though its case comes
                // first in the switch.
                m_Shaders[(int)eFxType.HEAT] = gameObject.AddComponent<_2dxFX_Heat>();
                m_Shaders[(int)eFxType.HEAT].enabled = false;
                break;
            case eFxType.GRADIENT:
                m_Shaders[(int)eFxType.GRADIENT] = gameObject.AddComponent<_2dxFX_4Gradients>();
                m_Shaders[(int)eFxType.GRADIENT].enabled = false;
                break;
            case eFxType.ADDITIVE:
                m_Shaders[(int)eFxType.ADDITIVE] = gameObject.AddComponent<_2dxFX_Additive>();
                m_Shaders[(int)eFxType.ADDITIVE].enabled = false;
                break;
            case eFxType.BLACKHOLE:
                // Adding components one at a time means the GameObject only carries the effects
                // that have actually been requested.
                m_Shaders[(int)eFxType.BLACKHOLE] = gameObject.AddComponent<_2dxFX_BlackHole>();
                m_Shaders[(int)eFxType.BLACKHOLE].enabled = false;
                break;
            case eFxType.BLOOD:
                m_Shaders[(int)eFxType.BLOOD] = gameObject.AddComponent<_2dxFX_Blood>();
                m_Shaders[(int)eFxType.BLOOD].enabled = false;
                break;
            case eFxType.BLUR:
                m_Shaders[(int)eFxType.BLUR] = gameObject.AddComponent<_2dxFX_Blur>();
                m_Shaders[(int)eFxType.BLUR].enabled = false;
                break;
            case eFxType.BURNINGFX:
                m_Shaders[(int)eFxType.BURNINGFX] = gameObject.AddComponent<_2dxFX_BurningFX>();
                m_Shaders[(int)eFxType.BURNINGFX].enabled = false;
                break;
            case eFxType.BURNINGFXPLUS:
                // BURNINGFXPLUS gets its own instance of the same class as BURNINGFX, differing
                // only in having m_bIsAutoPlay set; both can exist side by side on the GameObject.
                _2dxFX_BurningFX burningFx = gameObject.AddComponent<_2dxFX_BurningFX>();
                burningFx.m_bIsAutoPlay = true;
                m_Shaders[(int)eFxType.BURNINGFXPLUS] = burningFx;
                m_Shaders[(int)eFxType.BURNINGFXPLUS].enabled = false;
                break;
            case eFxType.COMPRESSIONFX:
                m_Shaders[(int)eFxType.COMPRESSIONFX] = gameObject.AddComponent<_2dxFX_CompressionFX>();
                m_Shaders[(int)eFxType.COMPRESSIONFX].enabled = false;
                break;
            case eFxType.DESNTEGRATIONFX:
                m_Shaders[(int)eFxType.DESNTEGRATIONFX] = gameObject.AddComponent<_2dxFX_DesintegrationFX>();
                m_Shaders[(int)eFxType.DESNTEGRATIONFX].enabled = false;
                break;
            case eFxType.DESTROYEDFX:
                m_Shaders[(int)eFxType.DESTROYEDFX] = gameObject.AddComponent<_2dxFX_DestroyedFX>();
                m_Shaders[(int)eFxType.DESTROYEDFX].enabled = false;
                break;
            case eFxType.FIRE:
                m_Shaders[(int)eFxType.FIRE] = gameObject.AddComponent<_2dxFX_Fire>();
                m_Shaders[(int)eFxType.FIRE].enabled = false;
                break;
            case eFxType.FIREADDITIVE:
                m_Shaders[(int)eFxType.FIREADDITIVE] = gameObject.AddComponent<_2dxFX_FireAdditive>();
                m_Shaders[(int)eFxType.FIREADDITIVE].enabled = false;
                break;
            case eFxType.FROZEN:
                m_Shaders[(int)eFxType.FROZEN] = gameObject.AddComponent<_2dxFX_Frozen>();
                m_Shaders[(int)eFxType.FROZEN].enabled = false;
                break;
            case eFxType.GOLDFX:
                // GOLDFX (slot 5) and GOLDENFX (slot 6) are distinct classes; only GOLDENFX has an
                // auto-play variant.
                m_Shaders[(int)eFxType.GOLDFX] = gameObject.AddComponent<_2dxFX_GoldFX>();
                m_Shaders[(int)eFxType.GOLDFX].enabled = false;
                break;
            case eFxType.GOLDENFX:
                m_Shaders[(int)eFxType.GOLDENFX] = gameObject.AddComponent<_2dxFX_GoldenFX>();
                m_Shaders[(int)eFxType.GOLDENFX].enabled = false;
                break;
            case eFxType.GOLDENFXPLUS:
                // Like BURNINGFXPLUS, this is a separate _2dxFX_GoldenFX with auto-play on;
                // setting the flag after storing it changes nothing, since the slot and the local
                // refer to the same object.
                _2dxFX_GoldenFX goldenFx = gameObject.AddComponent<_2dxFX_GoldenFX>();
                m_Shaders[(int)eFxType.GOLDENFXPLUS] = goldenFx;
                goldenFx.m_bIsAutoPlay = true;
                m_Shaders[(int)eFxType.GOLDENFXPLUS].enabled = false;
                break;
            case eFxType.GRAYSCALE:
                m_Shaders[(int)eFxType.GRAYSCALE] = gameObject.AddComponent<_2dxFX_GrayScale>();
                m_Shaders[(int)eFxType.GRAYSCALE].enabled = false;
                break;
            case eFxType.ICE:
                // ICE and ICEDFX likewise map to two distinct classes in slots 9 and 10.
                m_Shaders[(int)eFxType.ICE] = gameObject.AddComponent<_2dxFX_Ice>();
                m_Shaders[(int)eFxType.ICE].enabled = false;
                break;
            case eFxType.ICEDFX:
                m_Shaders[(int)eFxType.ICEDFX] = gameObject.AddComponent<_2dxFX_IcedFX>();
                m_Shaders[(int)eFxType.ICEDFX].enabled = false;
                break;
            case eFxType.JELLY:
                m_Shaders[(int)eFxType.JELLY] = gameObject.AddComponent<_2dxFX_Jelly>();
                m_Shaders[(int)eFxType.JELLY].enabled = false;
                break;
            case eFxType.LIGHTNING:
                m_Shaders[(int)eFxType.LIGHTNING] = gameObject.AddComponent<_2dxFX_Lightning>();
                m_Shaders[(int)eFxType.LIGHTNING].enabled = false;
                break;
            case eFxType.LIGHTNINGBOLT:
                m_Shaders[(int)eFxType.LIGHTNINGBOLT] = gameObject.AddComponent<_2dxFX_LightningBolt>();
                m_Shaders[(int)eFxType.LIGHTNINGBOLT].enabled = false;
                break;
            case eFxType.LIQUID:
                m_Shaders[(int)eFxType.LIQUID] = gameObject.AddComponent<_2dxFX_Liquid>();
                m_Shaders[(int)eFxType.LIQUID].enabled = false;
                break;
            case eFxType.LIQUIFY:
                m_Shaders[(int)eFxType.LIQUIFY] = gameObject.AddComponent<_2dxFX_Liquify>();
                m_Shaders[(int)eFxType.LIQUIFY].enabled = false;
                break;
            case eFxType.METALFX:
                m_Shaders[(int)eFxType.METALFX] = gameObject.AddComponent<_2dxFX_MetalFX>();
                m_Shaders[(int)eFxType.METALFX].enabled = false;
                break;
            case eFxType.NEGATIVE:
                m_Shaders[(int)eFxType.NEGATIVE] = gameObject.AddComponent<_2dxFX_Negative>();
                m_Shaders[(int)eFxType.NEGATIVE].enabled = false;
                break;
            case eFxType.NOISE:
                m_Shaders[(int)eFxType.NOISE] = gameObject.AddComponent<_2dxFX_Noise>();
                m_Shaders[(int)eFxType.NOISE].enabled = false;
                break;
            case eFxType.NOISEAUTO:
                // NOISEAUTO uses _2dxFX_NoiseAnimated, a different class from the _2dxFX_Noise
                // behind NOISE, so each has its own slot (17 and 16).
                m_Shaders[(int)eFxType.NOISEAUTO] = gameObject.AddComponent<_2dxFX_NoiseAnimated>();
                m_Shaders[(int)eFxType.NOISEAUTO].enabled = false;
                break;
            case eFxType.OUTLINE:
                m_Shaders[(int)eFxType.OUTLINE] = gameObject.AddComponent<_2dxFX_Outline>();
                m_Shaders[(int)eFxType.OUTLINE].enabled = false;
                break;
            case eFxType.PIXEL:
                m_Shaders[(int)eFxType.PIXEL] = gameObject.AddComponent<_2dxFX_Pixel>();
                m_Shaders[(int)eFxType.PIXEL].enabled = false;
                break;
            case eFxType.PLASMARAINBOW:
                m_Shaders[(int)eFxType.PLASMARAINBOW] = gameObject.AddComponent<_2dxFX_PlasmaRainbow>();
                m_Shaders[(int)eFxType.PLASMARAINBOW].enabled = false;
                break;
            case eFxType.PLASMARAINBOWEX:
                // PLASMARAINBOWEX and PLASMARAINBOW use different classes, so each keeps its own
                // component in slots 19 and 18.
                m_Shaders[(int)eFxType.PLASMARAINBOWEX] = gameObject.AddComponent<_2dxFX_PlasmaRainbow_Color>();
                m_Shaders[(int)eFxType.PLASMARAINBOWEX].enabled = false;
                break;
            case eFxType.PLASMASHIELD:
                m_Shaders[(int)eFxType.PLASMASHIELD] = gameObject.AddComponent<_2dxFX_PlasmaShield>();
                m_Shaders[(int)eFxType.PLASMASHIELD].enabled = false;
                break;
            case eFxType.SAND:
                m_Shaders[(int)eFxType.SAND] = gameObject.AddComponent<_2dxFX_SandFX>();
                m_Shaders[(int)eFxType.SAND].enabled = false;
                break;
            case eFxType.SHINYREFLECT:
                m_Shaders[(int)eFxType.SHINYREFLECT] = gameObject.AddComponent<_2dxFX_Shiny_Reflect>();
                m_Shaders[(int)eFxType.SHINYREFLECT].enabled = false;
                break;
            case eFxType.WATERFALL:
                m_Shaders[(int)eFxType.WATERFALL] = gameObject.AddComponent<_2dxFX_Waterfall>();
                m_Shaders[(int)eFxType.WATERFALL].enabled = false;
                break;
            case eFxType.COLORRGB:
                m_Shaders[(int)eFxType.COLORRGB] = gameObject.AddComponent<_2dxFX_ColorRGB>();
                m_Shaders[(int)eFxType.COLORRGB].enabled = false;
                break;
            case eFxType.STONEFX:
                // STONEFX (38) is the last slot before MAX; an effect added to the enum needs a
                // case here too, or this method returns null and SetFx throws when it enables the
                // result.
                m_Shaders[(int)eFxType.STONEFX] = gameObject.AddComponent<_2dxFX_StoneFX>();
                m_Shaders[(int)eFxType.STONEFX].enabled = false;
                break;
        }

        return m_Shaders[(int)type];
    }

    /// <summary>
    /// Creates every effect up front in one call, each disabled, instead of waiting for
    /// CreateShader. It assigns each slot without checking the cache, so a slot filled earlier is
    /// replaced in the array by the new component.
    /// </summary>
    public void CreateAllShader()
    {
        m_Shaders[(int)eFxType.HEAT] = gameObject.AddComponent<_2dxFX_Heat>();
        m_Shaders[(int)eFxType.HEAT].enabled = false;
        // As in CreateShader, GOLDENFXPLUS and BURNINGFXPLUS get dedicated instances with
        // auto-play on, separate from the plain GOLDENFX and BURNINGFX components created further
        // down.
        _2dxFX_GoldenFX goldenFx = gameObject.AddComponent<_2dxFX_GoldenFX>();
        m_Shaders[(int)eFxType.GOLDENFXPLUS] = goldenFx;
        goldenFx.m_bIsAutoPlay = true;
        m_Shaders[(int)eFxType.GOLDENFXPLUS].enabled = false;
        _2dxFX_BurningFX burningFx = gameObject.AddComponent<_2dxFX_BurningFX>();
        burningFx.m_bIsAutoPlay = true;
        m_Shaders[(int)eFxType.BURNINGFXPLUS] = burningFx;
        m_Shaders[(int)eFxType.BURNINGFXPLUS].enabled = false;

        // The remaining slots match CreateShader's cases one for one, with the same classes, so
        // every slot from 0 to 38 ends up filled and disabled.
        m_Shaders[(int)eFxType.GOLDFX] = gameObject.AddComponent<_2dxFX_GoldFX>();
        m_Shaders[(int)eFxType.GOLDFX].enabled = false;
        m_Shaders[(int)eFxType.STONEFX] = gameObject.AddComponent<_2dxFX_StoneFX>();
        m_Shaders[(int)eFxType.STONEFX].enabled = false;
        m_Shaders[(int)eFxType.GRADIENT] = gameObject.AddComponent<_2dxFX_4Gradients>();
        m_Shaders[(int)eFxType.GRADIENT].enabled = false;
        m_Shaders[(int)eFxType.ADDITIVE] = gameObject.AddComponent<_2dxFX_Additive>();
        m_Shaders[(int)eFxType.ADDITIVE].enabled = false;
        m_Shaders[(int)eFxType.BLACKHOLE] = gameObject.AddComponent<_2dxFX_BlackHole>();
        m_Shaders[(int)eFxType.BLACKHOLE].enabled = false;
        m_Shaders[(int)eFxType.BLOOD] = gameObject.AddComponent<_2dxFX_Blood>();
        m_Shaders[(int)eFxType.BLOOD].enabled = false;
        m_Shaders[(int)eFxType.BLUR] = gameObject.AddComponent<_2dxFX_Blur>();
        m_Shaders[(int)eFxType.BLUR].enabled = false;
        m_Shaders[(int)eFxType.BURNINGFX] = gameObject.AddComponent<_2dxFX_BurningFX>();
        m_Shaders[(int)eFxType.BURNINGFX].enabled = false;
        m_Shaders[(int)eFxType.COMPRESSIONFX] = gameObject.AddComponent<_2dxFX_CompressionFX>();
        m_Shaders[(int)eFxType.COMPRESSIONFX].enabled = false;
        m_Shaders[(int)eFxType.DESNTEGRATIONFX] = gameObject.AddComponent<_2dxFX_DesintegrationFX>();
        m_Shaders[(int)eFxType.DESNTEGRATIONFX].enabled = false;
        m_Shaders[(int)eFxType.DESTROYEDFX] = gameObject.AddComponent<_2dxFX_DestroyedFX>();
        m_Shaders[(int)eFxType.DESTROYEDFX].enabled = false;
        m_Shaders[(int)eFxType.FIRE] = gameObject.AddComponent<_2dxFX_Fire>();
        m_Shaders[(int)eFxType.FIRE].enabled = false;
        m_Shaders[(int)eFxType.FIREADDITIVE] = gameObject.AddComponent<_2dxFX_FireAdditive>();
        m_Shaders[(int)eFxType.FIREADDITIVE].enabled = false;
        m_Shaders[(int)eFxType.FROZEN] = gameObject.AddComponent<_2dxFX_Frozen>();
        m_Shaders[(int)eFxType.FROZEN].enabled = false;
        // GOLDENFX gets a second _2dxFX_GoldenFX instance without auto-play, so after this method
        // the GameObject carries two of that class, and likewise two of _2dxFX_BurningFX.
        m_Shaders[(int)eFxType.GOLDENFX] = gameObject.AddComponent<_2dxFX_GoldenFX>();
        m_Shaders[(int)eFxType.GOLDENFX].enabled = false;
        m_Shaders[(int)eFxType.GRAYSCALE] = gameObject.AddComponent<_2dxFX_GrayScale>();
        m_Shaders[(int)eFxType.GRAYSCALE].enabled = false;
        m_Shaders[(int)eFxType.ICE] = gameObject.AddComponent<_2dxFX_Ice>();
        m_Shaders[(int)eFxType.ICE].enabled = false;
        m_Shaders[(int)eFxType.ICEDFX] = gameObject.AddComponent<_2dxFX_IcedFX>();
        m_Shaders[(int)eFxType.ICEDFX].enabled = false;
        m_Shaders[(int)eFxType.JELLY] = gameObject.AddComponent<_2dxFX_Jelly>();
        m_Shaders[(int)eFxType.JELLY].enabled = false;
        m_Shaders[(int)eFxType.LIGHTNING] = gameObject.AddComponent<_2dxFX_Lightning>();
        m_Shaders[(int)eFxType.LIGHTNING].enabled = false;
        m_Shaders[(int)eFxType.LIGHTNINGBOLT] = gameObject.AddComponent<_2dxFX_LightningBolt>();
        m_Shaders[(int)eFxType.LIGHTNINGBOLT].enabled = false;
        m_Shaders[(int)eFxType.LIQUID] = gameObject.AddComponent<_2dxFX_Liquid>();
        m_Shaders[(int)eFxType.LIQUID].enabled = false;
        m_Shaders[(int)eFxType.LIQUIFY] = gameObject.AddComponent<_2dxFX_Liquify>();
        m_Shaders[(int)eFxType.LIQUIFY].enabled = false;
        m_Shaders[(int)eFxType.METALFX] = gameObject.AddComponent<_2dxFX_MetalFX>();
        m_Shaders[(int)eFxType.METALFX].enabled = false;
        m_Shaders[(int)eFxType.NEGATIVE] = gameObject.AddComponent<_2dxFX_Negative>();
        m_Shaders[(int)eFxType.NEGATIVE].enabled = false;
        m_Shaders[(int)eFxType.NOISE] = gameObject.AddComponent<_2dxFX_Noise>();
        m_Shaders[(int)eFxType.NOISE].enabled = false;
        m_Shaders[(int)eFxType.NOISEAUTO] = gameObject.AddComponent<_2dxFX_NoiseAnimated>();
        m_Shaders[(int)eFxType.NOISEAUTO].enabled = false;
        m_Shaders[(int)eFxType.OUTLINE] = gameObject.AddComponent<_2dxFX_Outline>();
        m_Shaders[(int)eFxType.OUTLINE].enabled = false;
        m_Shaders[(int)eFxType.PIXEL] = gameObject.AddComponent<_2dxFX_Pixel>();
        m_Shaders[(int)eFxType.PIXEL].enabled = false;
        m_Shaders[(int)eFxType.PLASMARAINBOW] = gameObject.AddComponent<_2dxFX_PlasmaRainbow>();
        m_Shaders[(int)eFxType.PLASMARAINBOW].enabled = false;
        m_Shaders[(int)eFxType.PLASMARAINBOWEX] = gameObject.AddComponent<_2dxFX_PlasmaRainbow_Color>();
        m_Shaders[(int)eFxType.PLASMARAINBOWEX].enabled = false;
        m_Shaders[(int)eFxType.PLASMASHIELD] = gameObject.AddComponent<_2dxFX_PlasmaShield>();
        m_Shaders[(int)eFxType.PLASMASHIELD].enabled = false;
        m_Shaders[(int)eFxType.SAND] = gameObject.AddComponent<_2dxFX_SandFX>();
        m_Shaders[(int)eFxType.SAND].enabled = false;
        m_Shaders[(int)eFxType.SHINYREFLECT] = gameObject.AddComponent<_2dxFX_Shiny_Reflect>();
        m_Shaders[(int)eFxType.SHINYREFLECT].enabled = false;
        m_Shaders[(int)eFxType.WATERFALL] = gameObject.AddComponent<_2dxFX_Waterfall>();
        m_Shaders[(int)eFxType.WATERFALL].enabled = false;
        // COLORRGB is the last assignment; with STONEFX done near the top, all 39 slots are
        // covered.
        m_Shaders[(int)eFxType.COLORRGB] = gameObject.AddComponent<_2dxFX_ColorRGB>();
        m_Shaders[(int)eFxType.COLORRGB].enabled = false;
    }
}
