/*
 * Registers GameObjects with an image name in two lists, one for sprites and one for materials.
 * SetSkin stores a folder prefix and reloads each entry from Resources at prefix + image name.
 * updateObjeto and updateMaterial reapply the current prefix to one object. No separator is added,
 * so SetSkin("Skins/Azul/") with "boton" loads "Skins/Azul/boton". Before SetSkin, skinAct is
 * null, and the concatenation gives just the image name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkinManager
{

    private string skinAct;

    public List<SkinObject> skins = new List<SkinObject>();

    public List<SkinObject> fondos = new List<SkinObject>();

    public void AddSkinObject(GameObject o, string img)
    {
        var so = new SkinObject();
        so.objeto = o;
        so.nombreImagen = img;
        skins.Add(so);
    }

    public void AddMaterialSkin(GameObject o, string img)
    {
        var so = new SkinObject();
        so.objeto = o;
        so.nombreImagen = img;
        fondos.Add(so);
    }

    public void SetSkin(string nombreCarpeta)
    {
        skinAct = nombreCarpeta;
        foreach (SkinObject s in skins)
        {
            if (s.objeto != null)
            {
                // If no Sprite exists at the path, the as-cast yields null and the sprite is
                // cleared.
                s.objeto.GetComponent<SpriteRenderer>().sprite = Resources.Load(skinAct + s.nombreImagen, typeof(Sprite)) as Sprite;
            }
        }

        foreach (SkinObject f in fondos)
        {
            if (f.objeto != null)
            {
                f.objeto.GetComponent<SpriteRenderer>().material = Resources.Load(skinAct + f.nombreImagen, typeof(Material)) as Material;
            }
        }
    }

    public void updateObjeto(GameObject o)
    {
        foreach (SkinObject s in skins)
        {
            // Destroyed objects fail the null check and are skipped. Every entry registered for
            // the same object is updated.
            if (s.objeto != null && o.Equals(s.objeto))
            {
                s.objeto.GetComponent<SpriteRenderer>().sprite = Resources.Load(skinAct + s.nombreImagen, typeof(Sprite)) as Sprite;
            }
        }
    }

    public void updateMaterial(GameObject o)
    {
        foreach (SkinObject f in fondos)
        {
            if (f.objeto != null && o.Equals(f.objeto))
            {
                f.objeto.GetComponent<SpriteRenderer>().material = Resources.Load(skinAct + f.nombreImagen, typeof(Material)) as Material;
            }
        }
    }



}
