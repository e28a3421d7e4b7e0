/*
 * Drives a camera view that holds a target at a fixed viewport point and scrolls two looping
 * background layers whenever the camera moves sideways. It learns its target through the MVC event
 * "E_GetTargetPos", and the first child of the GameObject sent with it becomes the followed
 * transform. Each frame it moves the camera first, then compares the camera's x with the previous
 * frame's to decide whether and which way the layers slide, and finally records the new x for the
 * next frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmoothFollow2D : View
{

    public override string Name
    {
        get { return "V_SmoothFollow"; }
    }

    private Transform target;

    [Space(3)]
    public float startDelay = 0.03f;

    /// <summary>
    /// Viewport point (0..1 on each axis) where the target is held; 0.3, 0.5 keeps it left of
    /// centre and vertically centred.
    /// </summary>
    public Vector2 position = new Vector2(0.3f, 0.5f);

    private Vector3 velocity = Vector3.zero;

    /// <summary>
    /// Local x limits for background pieces: a piece passing LEFT wraps to RIGHT and its partner is
    /// reset to CENTER.
    /// </summary>
    public const float LEFT = -9.9f;
    public const float CENTER = 0.0f;
    public const float RIGHT = 9.9f;
    public GameObject[] Bg;
    public GameObject[] Bg2;

    public float Bg1Speed = 0.09f;
    public float Bg2Speed = 0.16f;

    // 记录背景距离中点位置
    private float newPos = 0.0f;
    private float oldPos = 0.0f;
    /// <summary>
    /// 获取要跟随的目标
    /// </summary>
    public void GetTargetPos(GameObject targetObj)
    {
        // Follows the first child, not the object itself, so the object needs at least one child.
        this.target = targetObj.transform.GetChild(0);
    }

    void Update()
    {
        if (target)
        {
            Vector3 viewportPos = GetComponent<Camera>().WorldToViewportPoint(target.position);
            // delta is the gap between the target and the world point that sits at the chosen
            // viewport position at the target's depth; adding it to the camera moves that point
            // onto the target.
            Vector3 delta = target.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(position.x, position.y, viewportPos.z));
            Vector3 destination = transform.position + delta;

            // With smoothTime 0, SmoothDamp puts the camera essentially at the destination each
            // frame.
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, 0f);
        }
        newPos = this.transform.position.x;
        // The first layer scrolls only while the camera moves right by more than 0.05 in a frame,
        // at Bg1Speed per second however far the camera moved.
        if (newPos > oldPos + 0.05f)
        {
            for (int i = 0; i < Bg.Length; i++)
            {
                GameObject a = Bg[i];
                // The partner is element 1 for element 0 and element 0 for any other index.
                GameObject b = Bg[i == 0 ? 1 : 0];
                Vector3 temp = a.transform.localPosition;
                temp.x -= Bg1Speed * Time.deltaTime;
                if (temp.x <= LEFT)
                {
                    temp.x = RIGHT;
                    a.transform.localPosition = temp;
                    var p = b.transform.localPosition;
                    p.x = CENTER;
                    b.transform.localPosition = p;
                    // After a wrap, the remaining pieces of this layer are skipped for the frame.
                    break;
                }
                a.transform.localPosition = temp;
            }
        }

        for (int i = 0; i < Bg2.Length; i++)
        {
            GameObject a = Bg2[i];
            GameObject b = Bg2[i == 0 ? 1 : 0];
            Vector3 temp = a.transform.localPosition;


            // The second layer reacts to smaller moves (0.02) and in both directions.
            if (newPos > oldPos + 0.02f)
            {
                temp.x -= Bg2Speed * Time.deltaTime;
                if (temp.x <= LEFT)
                {
                    temp.x = RIGHT;
                    a.transform.localPosition = temp;
                    var p = b.transform.localPosition;
                    p.x = CENTER;
                    b.transform.localPosition = p;
                    break;
                }
                a.transform.localPosition = temp;
            }
            else if (newPos < oldPos - 0.02f)
            {
                //如果物体发生了反方向的移动
                temp.x += Bg2Speed * Time.deltaTime;
                // Mirrors the leftward wrap: passing RIGHT sends the piece to LEFT and recentres
                // its partner.
                if (temp.x >= RIGHT)
                {
                    temp.x = LEFT;
                    a.transform.localPosition = temp;
                    var p = b.transform.localPosition;
                    p.x = CENTER;
                    b.transform.localPosition = p;
                    break;
                }
                a.transform.localPosition = temp;
            }
        }

        // Stored after both layers so the next frame compares against this frame's final camera x.
        oldPos = this.transform.position.x;
    }

    public override void RegisterEvents()
    {
        // 注册事件
        AttentionEvents.Add("E_GetTargetPos");
    }

    public override void UnRegisterEvents()
    {
        // 解除注册
        AttentionEvents.Remove("E_GetTargetPos");
    }

    /// <summary>
    /// Only E_GetTargetPos is handled; its data must be a GameObject for GetTargetPos to find a
    /// child.
    /// </summary>
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_GetTargetPos":
                var targetObj = data as GameObject;
                GetTargetPos(targetObj);
                break;
        }
    }
}
