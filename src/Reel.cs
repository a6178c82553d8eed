using System.Collections.Generic;
using UnityEngine;

namespace BE
{
	/// <summary>
	/// One reel of the slot machine: its strip of symbols, and the pooled copies that show its
	/// rows from the position where it stopped.
	/// </summary>
	public class Reel : MonoBehaviour
	{
		public const int Rows = 3;

		public List<Symbol> Strip = new List<Symbol>();
		/// <summary>
		/// The strip position shown on the top row; the rows below follow it, wrapping round.
		/// </summary>
		private int Position;
		private List<GameObject> shown = new List<GameObject>();

		public Symbol SymbolAt(int row)
		{
			return Strip[(Position + row) % Strip.Count];
		}

		/// <summary>
		/// Stops on a random position and shows its rows as copies named after the reel and the
		/// row ("Reel1Row1"), with the machine's sprite.
		/// </summary>
		public void Stop()
		{
			Position = Random.Range(0, Strip.Count);
			foreach (GameObject go in shown)
				BEObjectPool.ReturnToPool(go);
			shown.Clear();
			for (int row = 0; row < Rows; row++)
			{
				GameObject go = BEObjectPool.GetPooledObject(SymbolAt(row).prfab);
				go.name = name + "Row" + (row + 1);
				go.transform.SetParent(transform);
				SkinHandler.instance.SetSymbolSprite(go, SymbolAt(row).prfab.name);
				go.SetActive(true);
				shown.Add(go);
			}
		}

		public bool isWildFCExists()
		{
			for (int row = 0; row < Rows; row++)
				if (SymbolAt(row).type == SymbolType.WildFC)
					return true;
			return false;
		}
	}
}
