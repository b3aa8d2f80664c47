/*
 * Tracks an NPC's integer health and whether it is dead. reduceHealth is the only path that
 * recalculates the dead flag; setCurrentHealth leaves it unchanged. Health is not clamped: 10
 * health hit for 12 becomes -2 and counts as dead.
 */
using UnityEngine;

/// <summary>
/// Sets health for the NPC (Example: Enemy NPC Health, etc.)
/// </summary>
public class NPCHealth
{
    private int totalHealth;
    private int currentHealth;
    private bool isDead;

    public NPCHealth(int totalHealth)
    {
        this.totalHealth = totalHealth;
        currentHealth = totalHealth;
        isDead = false;
    }

    public int getTotalHealth()
    {
        return totalHealth;
    }

    public int getCurrentHealth()
    {
        return currentHealth;
    }

    public void setCurrentHealth(int health)
    {
        currentHealth = health;
    }

    public void reduceHealth(int healthDecrement)
    {
        currentHealth-=healthDecrement;
        isDead = checkDeathStatus();
    }

    public bool getDeathStatus()
    {
        return isDead;
    }

    bool checkDeathStatus()
    {
        if(currentHealth <= 0)
        {
            return true;
        }
        return false;
    }
}
