using UnityEngine;

public class DragonImageBlinker: ResourceImageBlinker
{
    public EnemyTheme me;

	void OnEnable() {
        // The path must be set before the base OnEnable runs, since that call uses folderPath.
        folderPath = GetPath();
        base.OnEnable();
	}

    /// <summary>
    /// Returns the path for the respective dragon or enemy
    /// </summary>
    /// <returns></returns>
    private string GetPath() {
        return "Dragons/" + me.ToString() + "/Images/Idle/";
    }
}
