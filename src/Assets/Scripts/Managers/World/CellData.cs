/*
 * Holds a cell's type and scene type plus its GameObject and TileMarker; the constructor defaults
 * are Normal and FOREST.
 */
using UnityEngine;

public class CellData  {
    public CellType cellType;
    public SceneType sceneType;
	public GameObject mCellObj;
    public TileMarker tilemarker;
    public CellData(CellType cellType = CellType.Normal, SceneType sceneType = SceneType.FOREST)
    {
        this.cellType = cellType;
        this.sceneType = sceneType;
    }
}
