/*
 * Rotates a reel's tiles by one slot per call and tweens them into place. It can also reorder the
 * tiles by type, so that a roll starts from a known arrangement.
 */
using UnityEngine;
using System.Collections.Generic;

public class Line : MonoBehaviour
{
	public int idx;
	public Tile[] items;

	public void RollCells (bool isLinear)
	{
		List<Tile> list = new List<Tile> ();
		int _down = 0, _up = 7, totalPlus = PayData.totalSymbols, totalCell = PayData.totalCell - 1;

		// With down set, the last tile wraps to the top at index 0 and the others shift down.
		// Otherwise the first tile wraps to the bottom, behind the others.
		if (PayData.down) {
			for (int i = totalCell; i < PayData.totalCell; i++) {
				list.Add (items [i]);
				items [i].idx = _down++;
				items [i].MoveTo (0);

				int k = totalPlus;
				if (idx == 0 || idx == 4)
					k--;
			}

			for (int i = 0; i < totalCell; i++) {
				list.Add (items [i]);
				items [i].idx = _down++;
			}
		
		} else {
			for (int i = 1; i < PayData.totalCell; i++) {
				list.Add (items [i]);
				items [i].idx = _down++;
			}
			for (int i = 0; i < 1; i++) {
				list.Add (items [i]);
				items [i].idx = _down++;
				items [i].MoveTo (_up++);

				int k = totalPlus;
				if (idx == 0 || idx == 4)
					k--;
			}
		}

		items = list.ToArray ();

		// The tween loop is fixed at seven slots, so items must hold at least seven tiles.
		for (int i = 0; i < 7; i++) {
			items [i].TweenMoveTo (i, isLinear);
		}
	}

	public void RefreshCells ()
	{
		// Swaps whenever items[i] orders below items[j]. Over all pairs this leaves items in
		// ascending tile type.
		for (int i = 0; i < items.Length; i++) {
			for (int j = 0; j < items.Length; j++) {
				if (items [i].GetTileType () < items [j].GetTileType ()) {

					Tile temp = items [i];
					items [i] = items [j];
					items [j] = temp;
				}
			}

		}
	}
}
