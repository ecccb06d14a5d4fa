using System;
using LormeVik.WallPaperForm;

namespace LormeVik.Library
{
	/// <summary>
	/// Base of documents whose property values can be undone and redone. Values set back by Undo or
	/// Redo are not recorded again.
	/// </summary>
	[Serializable]
	public class Entity
	{
		private ModificationHistory history;
		private bool restoring = false;

		public Entity()
		{
			history = new ModificationHistory(this);
		}

		/// <summary>
		/// Records the value a property had before it changes.
		/// </summary>
		protected void AddHistory(string propName, object propVal)
		{
			if (!restoring)
				history.Store(propName, propVal);
		}

		public void Undo()
		{
			restoring = true;
			try { history.Undo(); }
			finally { restoring = false; }
		}

		public void Redo()
		{
			restoring = true;
			try { history.Redo(); }
			finally { restoring = false; }
		}

		public void ResetUndoHistory()
		{
			history.ResetUndoHistory();
		}

		public void ResetRedoHistory()
		{
			history.ResetRedoHistory();
		}

		public bool CanUndo
		{
			get { return history.CanUndo; }
		}

		public bool CanRedo
		{
			get { return history.CanRedo; }
		}
	}
}
