/*
 * Contract for anything that can take damage: GetHit receives the damage amount.
 */
using UnityEngine;

public interface HitableObject
{
    void GetHit(float damage);
}
