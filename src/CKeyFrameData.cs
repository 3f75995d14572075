/*
 * Holds the keyframe tracks of one animated element and answers per-frame queries on them. Load
 * reads every track from a binary stream, collapses tracks whose values never change to a single
 * keyframe, and precomputes per-frame slopes. Each getter caches the indices of its current
 * segment in one m_Frame slot, tries that segment first, and rescans the track only when the frame
 * leaves it. Position, scale and angle add slope times elapsed frames to the segment start; color,
 * alpha and collider interpolate between both segment ends; image, order, flip and visibility hold
 * the start value.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class CKeyFrameData
{
    public static int keyFrameHeight = 11;
    /// <summary>
    /// One cached segment per track, by slot: 0 image, 1 position, 2 scale, 3 angle, 4 order, 5
    /// color, 6 alpha, 7 flip, 8 collider, 9 visibility. x is the index of the last keyframe at or
    /// before the queried frame. y is the next keyframe after it, or equals x when no later
    /// keyframe exists.
    /// </summary>
    Point[] m_Frame = new Point[keyFrameHeight];

    /// <summary>
    /// Each list holds one track's keyframes in the order Load reads them. The getters expect
    /// ascending frames, since a scan stops at the first keyframe later than the query.
    /// </summary>
    List<PointForOut> imgData = new List<PointForOut>();
    List<PointFForOut> posData = new List<PointFForOut>();
    List<PointFForOut> scaleData = new List<PointFForOut>();
    List<floatForOut> angleData = new List<floatForOut>();
    List<intForOut> orderData = new List<intForOut>();
    List<MyColorForOut> colorData = new List<MyColorForOut>();
    List<intForOut> alphaData = new List<intForOut>();
    List<PointForOut> flipData = new List<PointForOut>();
    List<RectFForOut> colliderData = new List<RectFForOut>();
    List<intForOut> visibleData = new List<intForOut>();
    List<intForOut> missileData = new List<intForOut>();

    /// <summary>
    /// Shared scratch fields that the interpolating getters fill and then return; each such call
    /// overwrites the field's previous contents.
    /// </summary>
    mycolor m_ColorForReturn = new mycolor();
    RectangleF m_RectForReturn = new RectangleF();
    Point m_PointForReturn = new Point();
    PointF m_PointFForReturn = new PointF();

    public int imgDataCnt
    {
        get
        {
            return imgData.Count;
        }
    }

    public int posDataCnt
    {
        get
        {
            return posData.Count;
        }
    }
    
    public int scaleDataCnt
    {
        get
        {
            return scaleData.Count;
        }
    }

    public int angleDataCnt
    {
        get
        {
            return angleData.Count;
        }
    }

    public int orderDataCnt
    {
        get
        {
            return orderData.Count;
        }
    }
    
    public int colorDataCnt
    {
        get
        {
            return colorData.Count;
        }
    }
    
    public int missileDataCnt
    {
        get
        {
            return missileData.Count;
        }
    }
    
    public int visibleDataCnt
    {
        get
        {
            return visibleData.Count;
        }
    }
    
    public int flipDataCnt
    {
        get
        {
            return flipData.Count;
        }
    }
    
    public int alphaDataCnt
    {
        get
        {
            return alphaData.Count;
        }
    }
    
    public int colliderDataCnt
    {
        get
        {
            return colliderData.Count;
        }
    }

    /// <summary>
    /// Resets every cached segment to -1,-1. With y negative, each getter skips its cached shortcut
    /// and rescans its track on the next call. The shortcut assumes the query is not earlier than
    /// the cached start keyframe, and this reset is what lets a backward jump be rescanned.
    /// </summary>
    public void FrameRangeData()
    {
        for (int i = 0; i < m_Frame.Length; i++)
        {
            m_Frame[i].x = -1;
            m_Frame[i].y = -1;
        }
    }

    /// <summary>
    /// 获得移动范围
    /// </summary>
    mycolor GetMoveRange(mycolor to, mycolor from, int length, int frame)
    {
        // A zero length means the segment start and end are the same keyframe, so that keyframe's
        // value is returned unchanged and no division by zero happens.
        if (length == 0)
        {
            return to;
        }
        // Each channel moves the fraction frame/length of the way from 'from' to 'to'. For
        // example, from.r 0, to.r 100, length 10 and frame 4 give 0 + 100*4/10 = 40.
        float ro = (to.r - from.r) * frame / length;
        float go = (to.g - from.g) * frame / length;
        float bo = (to.b - from.b) * frame / length;
        m_ColorForReturn.r = from.r + ro;
        m_ColorForReturn.g = from.g + go;
        m_ColorForReturn.b = from.b + bo;
        return m_ColorForReturn;
    }

    /// <summary>
    /// Integer version: the product is formed before dividing, and the division truncates toward
    /// zero. For example, from 0, to 255, length 10 and frame 3 give 765/10 = 76.
    /// </summary>
    int GetMoveRange(int to, int from, int length, int frame)
    {
        if (length == 0)
        {
            return to;
        }
        return from + (to - from) * frame / length;
    }

    /// <summary>
    /// Float version of the same linear step; the PointF and RectangleF overloads call it once per
    /// component.
    /// </summary>
    float GetMoveRange(float to, float from, int length, int frame)
    {
        if (length == 0)
        {
            return to;
        }
        return from + (to - from) * frame / length;
    }

    /// <summary>
    /// Interpolates x and y independently through the float overload.
    /// </summary>
    PointF GetMoveRange(PointF to, PointF from, int length, int frame)
    {
        if (length == 0)
        {
            return to;
        }
        m_PointFForReturn.x = GetMoveRange(to.x, from.x, length, frame);
        m_PointFForReturn.y = GetMoveRange(to.y, from.y, length, frame);
        return m_PointFForReturn;
    }

    /// <summary>
    /// Interpolates x, y, w and h independently, so a collider box can move and resize at the same
    /// time; GetCollider relies on this.
    /// </summary>
    RectangleF GetMoveRange(RectangleF to, RectangleF from, int length, int frame)
    {
        if (length == 0)
        {
            return to;
        }
        m_RectForReturn.x = GetMoveRange(to.x, from.x, length, frame);
        m_RectForReturn.y = GetMoveRange(to.y, from.y, length, frame);
        m_RectForReturn.w = GetMoveRange(to.w, from.w, length, frame);
        m_RectForReturn.h = GetMoveRange(to.h, from.h, length, frame);
        return m_RectForReturn;
    }

    /// <summary>
    /// Integer point version, truncating each axis the same way as the int overload.
    /// </summary>
    Point GetMoveRange(Point to, Point from, int length, int frame)
    {
        if (length == 0)
        {
            return to;
        }
        m_PointForReturn.x = from.x + (to.x - from.x) * frame / length;
        m_PointForReturn.y = from.y + (to.y - from.y) * frame / length;
        return m_PointForReturn;
    }

    /// <summary>
    /// 获得图片
    /// </summary>
    public Point GetImage(int frame)
    {
        // -1,-1 is the no-image result for an empty track. After Load, the image track always
        // holds at least the placeholder keyframe added by RemoveGavageData.
        m_PointForReturn.x = -1;
        m_PointForReturn.y = -1;

        int cnt = imgData.Count;
        if (cnt == 0)
        {
            return m_PointForReturn;
        }
        if (cnt == 1)
        {
            return imgData[0].data;
        }
        // Cached shortcut: before the segment end, the start cell is held with no interpolation,
        // and exactly on the end frame the end cell is returned. Any later frame falls through to
        // a rescan.
        if (m_Frame[0].y >= 0)
        {
            if (frame < imgData[m_Frame[0].y].frame)
            {
                return imgData[m_Frame[0].x].data;
            }
            else if (frame == imgData[m_Frame[0].y].frame)
            {
                return imgData[m_Frame[0].y].data;
            }
        }
        // Every keyframe at or before the frame advances x and y to it, and the first later
        // keyframe becomes y and ends the scan. With keyframes at frames 0, 5 and 9, querying
        // frame 6 leaves x at 1 and y at 2, so the cell from frame 5 is shown.
        for (int i = 0; i < imgData.Count; i++)
        {
            if (imgData[i].frame <= frame)
            {
                m_Frame[0].x = i;
                m_Frame[0].y = i;
            }
            else if (imgData[i].frame >= frame)
            {
                m_Frame[0].y = i;
                return imgData[m_Frame[0].x].data;
            }
        }
        // No later keyframe was found, so x and y both point at the last keyframe at or before the
        // frame, and its cell is kept past the end of the track.
        return imgData[m_Frame[0].x].data;
    }

    /// <summary>
    /// 获得位置
    /// </summary>
    public PointF GetPosition(int frame)
    {
        // A constant track that RemoveGavageData collapsed to one keyframe returns that keyframe
        // for every frame.
        if (posData.Count == 1)
        {
            return posData[0].data;
        }

        if (m_Frame[1].y >= 0)
        {
            // Inside the cached segment, frame becomes the offset from the start keyframe, and
            // each axis adds that offset times the start keyframe's calData slope.
            if (frame < posData[m_Frame[1].y].frame)
            {
                frame -= posData[m_Frame[1].x].frame;
                m_PointFForReturn.x = posData[m_Frame[1].x].data.x + frame * posData[m_Frame[1].x].calData.x;
                m_PointFForReturn.y = posData[m_Frame[1].x].data.y + frame * posData[m_Frame[1].x].calData.y;
                return m_PointFForReturn;
            }
            else if (frame == posData[m_Frame[1].y].frame)
            {
                return posData[m_Frame[1].y].data;
            }
        }
        for (int i = 0; i < posData.Count; i++)
        {
            if (posData[i].frame <= frame)
            {
                m_Frame[1].x = i;
                m_Frame[1].y = i;
            }
            else if (posData[i].frame >= frame)
            {
                m_Frame[1].y = i;
                break;
            }
        }
        // Keyframes at frame 0 (x 0) and frame 10 (x 20) give a slope of 2. Querying frame 4 scans
        // to x 0 and y 1, giving offset 4 and a result of 0 + 4*2 = 8. Past the last keyframe, x
        // is that keyframe, and its calData, which CalForMakeKeyFrameCalData never writes, drives
        // the result.
        frame -= posData[m_Frame[1].x].frame;
        m_PointFForReturn.x = posData[m_Frame[1].x].data.x + frame * posData[m_Frame[1].x].calData.x;
        m_PointFForReturn.y = posData[m_Frame[1].x].data.y + frame * posData[m_Frame[1].x].calData.y;
        return m_PointFForReturn;
    }

    /// <summary>
    /// 获得缩放值
    /// </summary>
    public PointF GetScale(int frame)
    {
        if (scaleData.Count == 1)
        {
            return scaleData[0].data;
        }

        // Uses the same cached-segment and slope scheme as GetPosition, with slot 2 and the same
        // m_PointFForReturn scratch field.
        if (m_Frame[2].y >= 0)
        {
            if (frame < scaleData[m_Frame[2].y].frame)
            {
                frame -= scaleData[m_Frame[2].x].frame;
                m_PointFForReturn.x = scaleData[m_Frame[2].x].data.x + frame * scaleData[m_Frame[2].x].calData.x;
                m_PointFForReturn.y = scaleData[m_Frame[2].x].data.y + frame * scaleData[m_Frame[2].x].calData.y;
                return m_PointFForReturn;
            }
            else if (frame == scaleData[m_Frame[2].y].frame)
            {
                return scaleData[m_Frame[2].y].data;
            }
        }
        for (int i = 0; i < scaleData.Count; i++)
        {
            if (scaleData[i].frame <= frame)
            {
                m_Frame[2].x = i;
                m_Frame[2].y = i;
            }
            else if (scaleData[i].frame >= frame)
            {
                m_Frame[2].y = i;
                break;
            }
        }
        frame -= scaleData[m_Frame[2].x].frame;
        m_PointFForReturn.x = scaleData[m_Frame[2].x].data.x + frame * scaleData[m_Frame[2].x].calData.x;
        m_PointFForReturn.y = scaleData[m_Frame[2].x].data.y + frame * scaleData[m_Frame[2].x].calData.y;
        return m_PointFForReturn;
    }

    /// <summary>
    /// 获得角度
    /// </summary>
    public float GetAngle(int frame)
    {
        if (angleData.Count == 1)
        {
            return angleData[0].data;
        }
        // Slot 3. The angle is the start keyframe's value plus elapsed frames times its slope; 0
        // at frame 0 and 90 at frame 30 give 3 per frame, so frame 10 returns 30.
        if (m_Frame[3].y >= 0)
        {
            if (frame < angleData[m_Frame[3].y].frame)
            {
                frame -= angleData[m_Frame[3].x].frame;
                return angleData[m_Frame[3].x].data + frame * angleData[m_Frame[3].x].calData;
            }
            else if (frame == angleData[m_Frame[3].y].frame)
            {
                return angleData[m_Frame[3].y].data;
            }
        }
        for (int i = 0; i < angleData.Count; i++)
        {
            if (angleData[i].frame <= frame)
            {
                m_Frame[3].x = i;
                m_Frame[3].y = i;
            }
            else if (angleData[i].frame >= frame)
            {
                m_Frame[3].y = i;
                break;
            }
        }
        frame -= angleData[m_Frame[3].x].frame;
        return angleData[m_Frame[3].x].data + frame * angleData[m_Frame[3].x].calData;
    }

    /// <summary>
    /// GetSortingOrder
    /// </summary>
    public int GetSortingOrder(int frame)
    {
        if (orderData.Count == 1)
        {
            return orderData[0].data;
        }
        // Slot 4. The sorting order steps rather than interpolates, holding the start keyframe's
        // value until the next keyframe's frame.
        if (m_Frame[4].y >= 0)
        {
            if (frame < orderData[m_Frame[4].y].frame)
            {
                return orderData[m_Frame[4].x].data;
            }
            else if (frame == orderData[m_Frame[4].y].frame)
            {
                return orderData[m_Frame[4].y].data;
            }
        }
        for (int i = 0; i < orderData.Count; i++)
        {
            if (orderData[i].frame <= frame)
            {
                m_Frame[4].x = i;
                m_Frame[4].y = i;
            }
            else if (orderData[i].frame >= frame)
            {
                m_Frame[4].y = i;
                return orderData[m_Frame[4].x].data;
            }
        }
        return orderData[m_Frame[4].x].data;
    }

    /// <summary>
    /// 获得颜色
    /// </summary>
    public mycolor GetColor(int frame)//返回颜色
    {
        if (colorData.Count == 1)
        {
            return colorData[0].data;
        }
        // Slot 5. Color ignores the precomputed calData and interpolates each channel through
        // GetMoveRange between the segment's start and end keyframes.
        if (m_Frame[5].y >= 0)
        {
            if (frame < colorData[m_Frame[5].y].frame)
            {
                // length is the frame gap of the segment, and the last argument is the number of
                // frames elapsed since its start. Keyframes at 10 and 20 queried at frame 15 give
                // length 10 and offset 5, which lands on the channel midpoint.
                int length = colorData[m_Frame[5].y].frame - colorData[m_Frame[5].x].frame;
                return GetMoveRange(colorData[m_Frame[5].y].data, colorData[m_Frame[5].x].data, length, frame - colorData[m_Frame[5].x].frame);
            }
            else if (frame == colorData[m_Frame[5].y].frame)
            {
                return colorData[m_Frame[5].y].data;
            }
        }
        for (int i = 0; i < colorData.Count; i++)
        {
            if (colorData[i].frame <= frame)
            {
                m_Frame[5].x = i;
                m_Frame[5].y = i;
            }
            else if (colorData[i].frame >= frame)
            {
                m_Frame[5].y = i;
                break;
            }
        }
        // Past the last keyframe x equals y, so len is 0 and GetMoveRange returns that keyframe's
        // color as stored.
        int len = colorData[m_Frame[5].y].frame - colorData[m_Frame[5].x].frame;
        return GetMoveRange(colorData[m_Frame[5].y].data, colorData[m_Frame[5].x].data, len, frame - colorData[m_Frame[5].x].frame);
    }

    /// <summary>
    /// 获得透明值
    /// </summary>
    public int GetAlpha(int frame)//返回透明值
    {
        if (alphaData.Count == 1)
        {
            return alphaData[0].data;
        }
        // Slot 6. Alpha goes through the integer GetMoveRange, so in-between values truncate; 255
        // to 0 over 4 frames at offset 1 gives 255 + (-255)/4 = 255 - 63 = 192.
        if (m_Frame[6].y >= 0)
        {
            if (frame < alphaData[m_Frame[6].y].frame)
            {
                int length = alphaData[m_Frame[6].y].frame - alphaData[m_Frame[6].x].frame;
                return GetMoveRange(alphaData[m_Frame[6].y].data, alphaData[m_Frame[6].x].data, length, frame - alphaData[m_Frame[6].x].frame);
            }
            else if (frame == alphaData[m_Frame[6].y].frame)
            {
                return alphaData[m_Frame[6].y].data;
            }
        }
        for (int i = 0; i < alphaData.Count; i++)
        {
            if (alphaData[i].frame <= frame)
            {
                m_Frame[6].x = i;
                m_Frame[6].y = i;
            }
            else if (alphaData[i].frame >= frame)
            {
                m_Frame[6].y = i;
                break;
            }
        }
        // Past the last keyframe len is 0, so the last alpha is returned unchanged.
        int len = alphaData[m_Frame[6].y].frame - alphaData[m_Frame[6].x].frame;
        return GetMoveRange(alphaData[m_Frame[6].y].data, alphaData[m_Frame[6].x].data, len, frame - alphaData[m_Frame[6].x].frame);
    }

    /// <summary>
    /// 获得碰撞区域
    /// </summary>
    public RectangleF GetCollider(int frame, ref int ID)//返回碰撞区域
    {
        // The scratch rectangle starts zeroed so that every early return below reports an empty
        // collider.
        m_RectForReturn.x = 0;
        m_RectForReturn.y = 0;
        m_RectForReturn.w = 0;
        m_RectForReturn.h = 0;
        // With one keyframe, frames before it give an empty rectangle and ID 0. From its frame on,
        // its rectangle and ID are returned as stored.
        if (colliderData.Count == 1)
        {
            if (frame < colliderData[0].frame)
            {
                ID = 0;
                return m_RectForReturn;
            }
            ID = colliderData[0].ID;
            return colliderData[0].data;
        }
        if (m_Frame[8].y >= 0)
        {
            if (frame < colliderData[m_Frame[8].y].frame)
            {
                // A frame before the first keyframe returns an empty rectangle without assigning
                // ID, so ID keeps the value the caller passed in.
                if (frame < colliderData[0].frame)
                {
                    return m_RectForReturn;
                }
                // Otherwise the ID comes from the segment start, and the box is interpolated
                // toward the segment end.
                int length = colliderData[m_Frame[8].y].frame - colliderData[m_Frame[8].x].frame;
                ID = colliderData[m_Frame[8].x].ID;
                return GetMoveRange(colliderData[m_Frame[8].y].data, colliderData[m_Frame[8].x].data, length, frame - colliderData[m_Frame[8].x].frame);
            }
            else if (frame == colliderData[m_Frame[8].y].frame)
            {
                ID = colliderData[m_Frame[8].y].ID;
                return colliderData[m_Frame[8].y].data;
            }
        }
        for (int i = 0; i < colliderData.Count; i++)
        {
            if (colliderData[i].frame <= frame)
            {
                m_Frame[8].x = i;
                m_Frame[8].y = i;
            }
            else if (colliderData[i].frame >= frame)
            {
                m_Frame[8].y = i;
                break;
            }
        }
        // A negative start index means no keyframe at or before a queried frame has been found
        // since the last FrameRangeData. The collider is then reported empty with ID 0.
        if (m_Frame[8].x < 0)
        {
            ID = 0;
            return m_RectForReturn;
        }
        // Past the last keyframe length2 is 0, so the last rectangle is returned as stored,
        // together with its ID.
        int length2 = colliderData[m_Frame[8].y].frame - colliderData[m_Frame[8].x].frame;
        ID = colliderData[m_Frame[8].x].ID;
        return GetMoveRange(colliderData[m_Frame[8].y].data, colliderData[m_Frame[8].x].data, length2, frame - colliderData[m_Frame[8].x].frame);
    }

    /// <summary>
    /// 获得翻转值
    /// </summary>
    public Point GetFlip(int frame)//返回翻转值
    {
        // An empty flip track returns -1,-1. Otherwise flips hold the start keyframe's value the
        // same way GetImage does, using slot 7.
        m_PointForReturn.x = -1;
        m_PointForReturn.y = -1;
        if (flipData.Count == 0)
        {
            return m_PointForReturn;
        }
        if (flipData.Count == 1)
        {
            return flipData[0].data;
        }
        if (m_Frame[7].y >= 0)
        {
            if (frame < flipData[m_Frame[7].y].frame)
            {
                return flipData[m_Frame[7].x].data;
            }
            else if (frame == flipData[m_Frame[7].y].frame)
            {
                return flipData[m_Frame[7].y].data;
            }
        }
        for (int i = 0; i < flipData.Count; i++)
        {
            if (flipData[i].frame <= frame)
            {
                m_Frame[7].x = i;
                m_Frame[7].y = i;
            }
            else if (flipData[i].frame >= frame)
            {
                m_Frame[7].y = i;
                return flipData[m_Frame[7].x].data;
            }
        }
        return flipData[m_Frame[7].x].data;
    }

    /// <summary>
    /// 获得飞弹真
    /// </summary>
    public bool GetMissile(int frame)//返回飞弹真
    {
        // A missile fires only on frames that exactly match a keyframe's frame. The keyframe's
        // data byte is not consulted, and no cached slot is used, so each call may scan the whole
        // track.
        if (missileData.Count == 1 && missileData[0].frame == frame)
        {
            return true;
        }
        for (int i = 0; i < missileData.Count; i++)
        {
            if (missileData[i].frame == frame)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获得显示值
    /// </summary>
    public int GetVisible(int frame)//返回显示值
    {
        if (visibleData.Count == 1)
        {
            return visibleData[0].data;
        }
        // Slot 9. Visibility holds the start keyframe's value until the next keyframe, in the same
        // way as GetImage.
        if (m_Frame[9].y >= 0)
        {
            if (frame < visibleData[m_Frame[9].y].frame)
            {
                return visibleData[m_Frame[9].x].data;
            }
            else if (frame == visibleData[m_Frame[9].y].frame)
            {
                return visibleData[m_Frame[9].y].data;
            }
        }
        for (int i = 0; i < visibleData.Count; i++)
        {
            if (visibleData[i].frame <= frame)
            {
                m_Frame[9].x = i;
                m_Frame[9].y = i;
            }
            else if (visibleData[i].frame >= frame)
            {
                m_Frame[9].y = i;
                return visibleData[m_Frame[9].x].data;
            }
        }
        return visibleData[m_Frame[9].x].data;
    }

    /// <summary>
    /// For each track except colliders and missiles, checks whether every keyframe carries the
    /// first keyframe's value, ignoring frames. If so, it replaces the list with a new one holding
    /// only that first keyframe, so the getters take their single-keyframe shortcut for every
    /// frame.
    /// </summary>
    public void RemoveGavageData()//去除重复排列数据
    {
        bool once;
        once = true;
        for (int i = 1; i < imgData.Count; i++)
        {
            if (imgData[i].data.x != imgData[0].data.x || imgData[i].data.y != imgData[0].data.y)
            {
                once = false;
                break;
            }
        }
        // The image track is the only one tested for emptiness. An empty one gets a placeholder
        // keyframe of -1,-1 at frame 0, the same value GetImage reports for no image.
        if (once)
        {
            if (imgData.Count > 0)
            {
                var pfo = imgData[0];
                imgData = new List<PointForOut>();
                imgData.Add(pfo);
            }
            else
            {
                Point data = new Point();
                data.x = -1;
                data.y = -1;
                var pfo = new PointForOut();
                pfo.data = data;
                pfo.frame = 0;
                imgData.Add(pfo);
            }
        }
        once = true;
        for (int i = 1; i < posData.Count; i++)
        {
            if (posData[i].data.x != posData[0].data.x || posData[i].data.y != posData[0].data.y)
            {
                once = false;
                break;
            }
        }
        // For the remaining tracks, an empty list also leaves once true, and reading element 0
        // then throws. Each of them must therefore hold at least one keyframe when this runs.
        if (once)
        {
            var pfo = posData[0];
            posData = new List<PointFForOut>();
            posData.Add(pfo);
        }
        once = true;
        for (int i = 1; i < angleData.Count; i++)
        {
            if (angleData[i].data != angleData[0].data)
            {
                once = false;
                break;
            }
        }
        if (once)
        {
            var pfo = angleData[0];
            angleData = new List<floatForOut>();
            angleData.Add(pfo);
        }
        once = true;
        for (int i = 1; i < scaleData.Count; i++)
        {
            if (scaleData[i].data.x != scaleData[0].data.x
                || scaleData[i].data.y != scaleData[0].data.y)
            {
                once = false;
                break;
            }
        }
        if (once)
        {
            var pfo = scaleData[0];
            scaleData = new List<PointFForOut>();
            scaleData.Add(pfo);
        }
        once = true;
        for (int i = 1; i < orderData.Count; i++)
        {
            if (orderData[i].data != orderData[0].data)
            {
                once = false;
                break;
            }
        }
        if (once)
        {
            var pfo = orderData[0];
            orderData = new List<intForOut>();
            orderData.Add(pfo);
        }
        once = true;
        for (int i = 1; i < colorData.Count; i++)
        {
            // Color equality compares only the r, g and b channels.
            if (colorData[i].data.r != colorData[0].data.r ||
                colorData[i].data.g != colorData[0].data.g ||
                colorData[i].data.b != colorData[0].data.b)
            {
                once = false;
                break;
            }
        }
        if (once)
        {
            var pfo = colorData[0];
            colorData = new List<MyColorForOut>();
            colorData.Add(pfo);
        }
        once = true;
        for (int i = 1; i < alphaData.Count; i++)
        {
            if (alphaData[i].data != alphaData[0].data)
            {
                once = false;
                break;
            }
        }
        if (once)
        {
            var pfo = alphaData[0];
            alphaData = new List<intForOut>();
            alphaData.Add(pfo);
        }
        once = true;
        for (int i = 1; i < flipData.Count; i++)
        {
            if (flipData[i].data.x != flipData[0].data.x ||
                flipData[i].data.y != flipData[0].data.y)
            {
                once = false;
                break;
            }
        }
        if (once)
        {
            var pfo = flipData[0];
            flipData = new List<PointForOut>();
            flipData.Add(pfo);
        }
        once = true;
        for (int i = 1; i < visibleData.Count; i++)
        {
            if (visibleData[i].data != visibleData[0].data)
            {
                once = false;
                break;
            }
        }
        if (once)
        {
            var pfo = visibleData[0];
            visibleData = new List<intForOut>();
            visibleData.Add(pfo);
        }
    }
    
    /// <summary>
    /// Reads the tracks in a fixed order, each as an Int16 count followed by that many keyframes of
    /// an Int32 frame plus a payload. Payloads are: image two Int16, position and scale two
    /// Singles, angle one Single, order one Int16, color three bytes r, g, b, alpha one byte, flip
    /// two bytes, collider four Singles, visibility one byte, missile one byte. Keyframes are
    /// appended to whatever the lists already hold.
    /// </summary>
    public void Load(BinaryReader fp, int ver)
    {
        int num;
        // A count of zero, or a negative Int16 count, reads no keyframes for that track.
        num = fp.ReadInt16();
        for (int i = 0; i < num; i++)
        {
            var pfo = new PointForOut();
            pfo.frame = fp.ReadInt32();
            pfo.data.x = fp.ReadInt16();
            pfo.data.y = fp.ReadInt16();
            imgData.Add(pfo);
        }
        num = fp.ReadInt16();
        for (int i = 0; i < num; i++)
        {
            var pfo = new PointFForOut();
            pfo.frame = fp.ReadInt32();
            pfo.data.x = fp.ReadSingle();
            pfo.data.y = fp.ReadSingle();
            posData.Add(pfo);
        }
        num = fp.ReadInt16();
        for (int i = 0; i < num; i++)
        {
            var pfo = new PointFForOut();
            pfo.frame = fp.ReadInt32();
            pfo.data.x = fp.ReadSingle();
            pfo.data.y = fp.ReadSingle();
            scaleData.Add(pfo);
        }
        num = fp.ReadInt16();
        for (int i = 0; i < num; i++)
        {
            var pfo = new floatForOut();
            pfo.frame = fp.ReadInt32();
            pfo.data = fp.ReadSingle();
            angleData.Add(pfo);
        }
        num = fp.ReadInt16();
        for (int i = 0; i < num; i++)
        {
            var pfo = new intForOut();
            pfo.frame = fp.ReadInt32();
            pfo.data = fp.ReadInt16();
            orderData.Add(pfo);
        }
        num = fp.ReadInt16();
        for (int i = 0; i < num; i++)
        {
            var pfo = new MyColorForOut();
            pfo.frame = fp.ReadInt32();
            byte r = fp.ReadByte();
            byte g = fp.ReadByte();
            byte b = fp.ReadByte();
            pfo.data = new mycolor(r, g, b);
            colorData.Add(pfo);
        }
        num = fp.ReadInt16();
        for (int i = 0; i < num; i++)
        {
            var pfo = new intForOut();
            pfo.frame = fp.ReadInt32();
            pfo.data = fp.ReadByte();
            alphaData.Add(pfo);
        }
        num = fp.ReadInt16();
        for (int i = 0; i < num; i++)
        {
            var pfo = new PointForOut();
            pfo.frame = fp.ReadInt32();
            pfo.data.x = fp.ReadByte();
            pfo.data.y = fp.ReadByte();
            flipData.Add(pfo);
        }
        num = fp.ReadInt16();
        for (int i = 0; i < num; i++)
        {
            var pfo = new RectFForOut();
            pfo.frame = fp.ReadInt32();
            pfo.data.x = fp.ReadSingle();
            pfo.data.y = fp.ReadSingle();
            pfo.data.w = fp.ReadSingle();
            pfo.data.h = fp.ReadSingle();
            // From version 4 on, each collider keyframe carries an Int32 ID after its rectangle;
            // older data does not set ID here.
            if(ver >= 4)
            {
                pfo.ID = fp.ReadInt32();
            }
            colliderData.Add(pfo);
        }
        num = fp.ReadInt16();
        for (int i = 0; i < num; i++)
        {
            var pfo = new intForOut();
            pfo.frame = fp.ReadInt32();
            pfo.data = fp.ReadByte();
            visibleData.Add(pfo);
        }
        // The missile track exists only above version 1. For version 1 or lower, nothing more is
        // read and the missile list is left as it was.
        if (ver > 1)
        {
            num = fp.ReadInt16();
            for (int i = 0; i < num; i++)
            {
                var pfo = new intForOut();
                pfo.frame = fp.ReadInt32();
                pfo.data = fp.ReadByte();
                missileData.Add(pfo);
            }
        }
        // Collapsing runs before the slope pass so that slopes are computed on the final lists; a
        // collapsed track has one keyframe and gets no slope.
        RemoveGavageData();
        CalForMakeKeyFrameCalData();
    }
    /// <summary>
    /// Stores in each keyframe except the last the per-frame change toward the next keyframe: (next
    /// value - this value) / frame gap. For example, position 0 at frame 0 and 20 at frame 10 give
    /// calData.x 2. The last keyframe's calData is left untouched.
    /// </summary>
    public void CalForMakeKeyFrameCalData()
    {
        for (int i = 0; i < posData.Count - 1; i++)
        {
            int length = posData[i + 1].frame - posData[i].frame;
            posData[i].calData.x = (posData[i + 1].data.x - posData[i].data.x) / length;
            posData[i].calData.y = (posData[i + 1].data.y - posData[i].data.y) / length;
        }
        for (int i = 0; i < scaleData.Count - 1; i++)
        {
            int length = scaleData[i + 1].frame - scaleData[i].frame;
            scaleData[i].calData.x = (scaleData[i + 1].data.x - scaleData[i].data.x) / length;
            scaleData[i].calData.y = (scaleData[i + 1].data.y - scaleData[i].data.y) / length;
        }
        for (int i = 0; i < angleData.Count - 1; i++)
        {
            int length = angleData[i + 1].frame - angleData[i].frame;
            angleData[i].calData = (angleData[i + 1].data - angleData[i].data) / length;
        }
        for (int i = 0; i < alphaData.Count - 1; i++)
        {
            int length = alphaData[i + 1].frame - alphaData[i].frame;
            // Alpha values are integers, so both sides are cast to float to keep the fractional
            // slope: 0 to 255 over 10 frames gives 25.5 rather than 25.
            alphaData[i].calData = (float)(alphaData[i + 1].data - alphaData[i].data) / (float)length;
        }
        for (int i = 0; i < colorData.Count - 1; i++)
        {
            int length = colorData[i + 1].frame - colorData[i].frame;
            colorData[i].calData.r = (colorData[i + 1].data.r - colorData[i].data.r) / length;
            colorData[i].calData.g = (colorData[i + 1].data.g - colorData[i].data.g) / length;
            colorData[i].calData.b = (colorData[i + 1].data.b - colorData[i].data.b) / length;
        }
    }
}
