/*
 * Draws editor gizmos for one bone of a rig whose root carries a CsBiped: a sphere at the bone and
 * a line to its parent, in the biped's bone colour or its selected colour. A bone whose root has
 * no CsBiped removes this component from itself while gizmos are drawn.
 */
using System;
using UnityEngine;

/// <summary>
/// 보여지는 본 !
/// </summary>
public class CsBipedBone : MonoBehaviour
{

    public CsBiped biped = null;
    public bool containBip = false;
    public bool drawLine = true;

    void OnDrawGizmos()
    {
        FindBiped();
        if (!biped)
        {
            DestroyImmediate(this);
            return;
        }

        if (!biped.showBones)
            return;

        Gizmos.color = biped.colorBone;
        DrawSingleBone(transform);
    }
    void OnDrawGizmosSelected()
    {
        FindBiped();
        if (!biped)
        {
            DestroyImmediate(this);
            return;
        }

        if (!biped.showBones)
            return;


        Gizmos.color = biped.colorSelected;
        DrawSingleBone(transform);
    }


    void DrawSingleBone(Transform bone)
    {
        if (containBip)
        {
            // Bones closer than 0.1 units to their parent get a sphere of radius 0.005 instead of
            // 0.01.
            if (Vector3.Distance(bone.position, bone.parent.position) < 0.1f)
            {
                Gizmos.DrawSphere(bone.position, 0.005f);
            }
            else
                Gizmos.DrawSphere(bone.position, 0.01f);

            if (drawLine)
                Gizmos.DrawLine(bone.position, bone.parent.position);
        }
    }

    void DrawSingleBoneWired(Transform bone)
    {
        if (containBip)
        {
            if (Vector3.Distance(bone.position, bone.parent.position) < 0.1f)
            {
                Gizmos.DrawWireSphere(bone.position, 0.005f);
            }
            else
                Gizmos.DrawWireSphere(bone.position, 0.01f);

            if (drawLine)
                Gizmos.DrawLine(bone.position, bone.parent.position);
        }
    }

    CsBiped FindBiped()
    {
        // Setup runs once: after a biped has been cached, the name checks below are not repeated.
        if (biped != null)
            return biped;

        biped = transform.root.GetComponent<CsBiped>();
        if (biped == null)
            return biped;

        // Objects whose name contains Footsteps draw no line, and only bones whose parent name
        // contains one of the non-empty prefixes draw anything at all.
        drawLine = !gameObject.name.Contains("Footsteps");
        containBip = false;
        foreach (var name in biped.boneNamePrefix)
        {
            if (string.IsNullOrEmpty(name))
                continue;

            if (transform.parent.gameObject.name.Contains(name))
            {
                containBip = true;
                break;
            }
        }
        return biped;
    }
}
