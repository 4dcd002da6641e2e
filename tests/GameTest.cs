using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scene from a clean save, with what the stand-ins print captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter m_out = new StringWriter();
    protected Scene m_scene;

    protected GameTest()
    {
        Console.SetOut(m_out);
        PlayerPrefs.DeleteAll();
        m_scene = Scene.Build();
    }

    public void Dispose()
    {
        Host.Quit();
    }

    protected string Printed { get { return m_out.ToString(); } }

    protected void Wait(float seconds)
    {
        m_scene.Look(null, seconds);
    }

    protected void Look(GameObject target, float seconds)
    {
        m_scene.Look(() => target.transform.position, seconds);
    }

    protected static GameObject[] Children(GameObject go)
    {
        return Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).ToArray();
    }

    protected GameObject[] Listed()
    {
        return m_scene.m_closets.SelectMany(Children).Where(g => g.GetComponent<ShoppableItem>() != null).ToArray();
    }

    protected Bag BagOf(int level)
    {
        return m_scene.m_bags.First(b => b.gameObject.activeInHierarchy && b.m_text1.text == "" + (level + 1));
    }

    /// <summary>
    /// Picks a level from the belt as a player would, with the levels before it done in a second,
    /// scrolling right to bring up a level beyond the first three.
    /// </summary>
    protected void Play(int level)
    {
        for (int i = 0; i < level; i++)
        {
            SaveData.Get().SetProgressionLevels(i, 1);
        }
        Wait(Scene.FRAME);
        if (level > 2)
        {
            Look(GameObject.Find("ArrowRight"), 0.5f);
            m_scene.Look(() => new Vector3(0, 5, 5), 4);
        }
        Look(BagOf(level).m_bagMesh, 2.1f);
    }

    protected void ShopAll()
    {
        foreach (GameObject item in Listed())
        {
            Shop(item);
        }
    }

    /// <summary>Keeps looking at the item until it is in the cart.</summary>
    protected void Shop(GameObject item)
    {
        for (int frame = 0; frame < 600 && item.activeSelf; frame++)
        {
            Look(item, Scene.FRAME);
        }
    }
}
