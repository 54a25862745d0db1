/*
 * Holds the serializable records a stage uses to describe what it spawns and what can drop.
 * ResourcesList names one loadable resource with its level, AI level, faction and drop rate. Its
 * constructors differ only in how many of those values they take from the caller, and the rest
 * keep fixed defaults. dropItemPool is one weighted drop entry with a quantity range, and
 * dropItemResult pairs an item with the quantity actually chosen.
 */
using System;

namespace StageControl
{
[Serializable]
public class ResourcesList	
{
	
	public int level = 0;
	public int AILevel = 0;
	public string name = string.Empty;		//Name.
	public string path = string.Empty;		//Path in loader.
	public string loadDataName = string.Empty;
	public string materialSetName = string.Empty; //Set Material To the object.
	/// <summary>
	/// The trailing comment marks this as a percentage, so 25 means a quarter rather than 0.25.
	/// </summary>
	public float dropItemRate = 0; // %
	public Faction faction = Faction.enemy;
	public ResourceType type = ResourceType.Prefeb;
    /// <summary>
    /// A parameterless constructor keeps the type creatable by a serializer; it sets the same
    /// values as the field initializers and leaves level at 0, not 1.
    /// </summary>
    public ResourcesList()
    {
        this.type = ResourceType.Prefeb;
        this.level = 0;
        this.AILevel = 0;
        this.name = string.Empty;
        this.path = string.Empty;
        this.loadDataName = string.Empty;
        this.materialSetName = string.Empty;
        this.dropItemRate = 0;
        this.faction = Faction.enemy;
    }
    /// <summary>
    /// Builds the load path from the name, so name "Slime" gives path "myPrefabs/Slime" and level 1
    /// unless given.
    /// </summary>
    public ResourcesList(string name, int level = 1)
    {
        this.level = level;
        this.AILevel = 0;
        this.name = name;
        this.path = "myPrefabs/" + name;
        this.loadDataName = string.Empty;
        this.materialSetName = string.Empty;
        this.dropItemRate = 0;
        this.faction = Faction.enemy;
        this.type = ResourceType.Prefeb;
    }
    /// <summary>
    /// Takes an explicit path instead of deriving one under "myPrefabs/", for resources stored
    /// elsewhere.
    /// </summary>
    public ResourcesList(string name, string path, int level = 1, int AILevel = 0)
    {
        this.level = level;
        this.AILevel = AILevel;
        this.name = name;
        this.path = path;
        this.loadDataName = string.Empty;
        this.materialSetName = string.Empty;
        this.dropItemRate = 0;
        this.faction = Faction.enemy;
        this.type = ResourceType.Prefeb;
    }
    /// <summary>
    /// Same as the path overload but also stores a material set name, which the field comment says
    /// is applied to the object.
    /// </summary>
    public ResourcesList(string name, string path, string materialSet, int level = 1, int AILevel = 0)
    {
        this.level = level;
        this.AILevel = AILevel;
        this.name = name;
        this.path = path;
        this.loadDataName = string.Empty;
        this.materialSetName = materialSet;
        this.dropItemRate = 0;
        this.faction = Faction.enemy;
        this.type = ResourceType.Prefeb;
    }
    /// <summary>
    /// Derives the path under "myPrefabs/" like the name-only constructor; AILevel is not assigned
    /// here and keeps its initializer value of 0.
    /// </summary>
    public ResourcesList(string name, UnityEngine.Color color, int level = 1)
    {
        this.level = level;
        this.name = name;
        this.path = "myPrefabs/" + name;
        this.loadDataName = string.Empty;
        this.materialSetName = string.Empty;
        this.dropItemRate = 0;
        this.faction = Faction.enemy;
        this.type = ResourceType.Prefeb;
    }
}
[Serializable]
public class dropItemResult
{
	public DropItem item;
	public int qty;
}
[Serializable]
public class dropItemPool
{
	[UnityEngine.SerializeField]
	public DropItem item;
	public int dropMinQty;
	public int dropMaxQty;
	public float dropRate;
    public dropItemPool()
    {
        this.item = DropItem.none;
        this.dropMinQty = 1;
        this.dropMaxQty = 1;
        this.dropRate = 1;
    }
}
}
