using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of the player's regular, machine-gun and drone bullets, made inactive at Awake. A Get hands
/// out an inactive bullet, or null when all are out; a Destroy takes one back.
/// </summary>
public class BulletPooling : MonoBehaviour
{
    public static BulletPooling instance;

    public GameObject RegulerBullet;
    public GameObject MachineGunBullet;
    public GameObject DroneBullet;

    // Held fire at its heaviest is 6 regular bullets a 0.1 s volley, each out about 1.7 s (from
    // the car at y -6 to OutOfSightY at 15 a second): about 108 at once.
    public int RegulerBulletAmount = 120;
    public int MachineGunBulletAmount = 10;
    public int DroneBulletAmount = 10;

    // Above this y a bullet has flown past where enemies enter, so it counts as back in the pool.
    public float OutOfSightY = 20f;

    private List<GameObject> RegulerBulletList;
    private List<GameObject> MachineGunBulletList;
    private List<GameObject> DroneBulletList;

    void Awake()
    {
        instance = this;
        RegulerBulletList = MakePool(RegulerBullet, RegulerBulletAmount);
        MachineGunBulletList = MakePool(MachineGunBullet, MachineGunBulletAmount);
        DroneBulletList = MakePool(DroneBullet, DroneBulletAmount);
    }

    List<GameObject> MakePool(GameObject bullet, int amount)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < amount; i++)
        {
            GameObject b = Instantiate(bullet);
            b.SetActive(false);
            list.Add(b);
        }
        return list;
    }

    GameObject GetPooled(List<GameObject> list)
    {
        foreach (GameObject b in list)
        {
            if (b.activeInHierarchy && b.transform.position.y > OutOfSightY)
            {
                b.SetActive(false);
            }
            if (!b.activeInHierarchy)
            {
                return b;
            }
        }
        return null;
    }

    public GameObject GetRegulerBulletToPooled()
    {
        return GetPooled(RegulerBulletList);
    }

    public GameObject GetMachineGunBulletToPooled()
    {
        return GetPooled(MachineGunBulletList);
    }

    public GameObject GetDroneBulletToPooled()
    {
        return GetPooled(DroneBulletList);
    }

    public void DestroyRegulerBulletToPooled(GameObject bullet)
    {
        bullet.SetActive(false);
    }

    public void DestroyMachineGunBulletToPooled(GameObject bullet)
    {
        bullet.SetActive(false);
    }

    public void DestroyDroneBulletToPooled(GameObject bullet)
    {
        bullet.SetActive(false);
    }
}
