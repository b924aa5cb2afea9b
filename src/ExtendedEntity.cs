/*
 * An Entity variant that accepts several combination partners and can produce a usage result.
 * GetCombineWith returns the first non-null partner, which lets Cell's null check pass.
 * EqualsCombineWith matches any non-null entry, and Use pushes usageResult instantly. The merge
 * still yields the single combineResult.
 */
using System;
using UnityEngine;

public class ExtendedEntity : Entity
{
    public Entity[] combineWithEntities;
    public Entity usageResult;

    public override Entity GetCombineWith()
    {
        for (int i = 0; i < combineWithEntities.Length; i++)
        {
            if (combineWithEntities[i] != null)
            {
                return combineWithEntities[i];
            }
        }

        return null;
    }

    public override void Use()
    {
        if (usageResult != null)
        {
            usageResult.Push(0f);
        }
    }

    public override bool EqualsCombineWith(Entity entity)
    {
        if (entity == null)
        {
            return false;
        }

        for (int i = 0; i < combineWithEntities.Length; i++)
        {
            if (combineWithEntities[i] != null && combineWithEntities[i].Equals(entity))
            {
                return true;
            }
        }

        return false;
    }
}
