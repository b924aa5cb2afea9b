/*
 * Counts items thrown into a detector and requires them in the order of items. Every item that
 * arrives is hidden, and a correct one advances index; the fourth correct one launches the key
 * from the spawn point. A wrong item plays the error sound, relaunches every hidden item from that
 * point, and restarts the count.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level068Controller : MonoBehaviour
{
    public GameObject[] items;
    public GameObject key;
    public int index;

    public AudioClip okSound;
    public AudioClip errorSound;

    void Start()
    {
        index = 0;
        key.GetComponent<Entity>().SetOnPushAction(() => {
            key.GetComponent<Rigidbody2D>().isKinematic = true;
        });
    }

    public void ReturnAll()
    {
        for(int i=0; i<items.Length; i++)
        {
            if (!items[i].activeSelf)
            {
                items[i].SetActive(true);
                items[i].transform.localPosition = new Vector3(3.4f, 0.4f, -2f);
                items[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(-15f, 6f), ForceMode2D.Impulse);
            }
        }
    }

    public void CheckItem(GameObject item)
    {
        item.SetActive(false);
        if(items[index].Equals(item))
        {
            AudioManager.Instance.PlaySound(okSound);
            index++;
            // index passes 3 after the fourth correct item, so only items[0] to items[3] are
            // checked in turn.
            if(index > 3)
            {
                key.SetActive(true);
                key.GetComponent<Rigidbody2D>().isKinematic = false;
                key.transform.localPosition = new Vector3(3.4f, 0.4f, -2f);
                key.GetComponent<Rigidbody2D>().AddForce(new Vector2(-15f, 6f), ForceMode2D.Impulse);
            }
        }
        else
        {
            AudioManager.Instance.PlaySound(errorSound);
            ReturnAll();
            index = 0;
        }
    }
}
