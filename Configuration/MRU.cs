using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;

using StringResources;

namespace Configuration
{
	public abstract class MRUBaseManager
	{
		protected ArrayList ItemList = new ArrayList();

		/// <summary>
		/// Add an item to the front of the MRU list
		/// </summary>
		/// <param name="itemName"></param>
		public abstract void AddItem(string itemName);

		/// <summary>
		/// Return a deep copy of the MRU items
		/// </summary>
		public virtual ArrayList Entries
		{
			// Return deep copy of list.
			get { return (ArrayList) ItemList.Clone(); }
			set { ItemList = (ArrayList) value.Clone(); }
		}

		/// <summary>
		/// Remove an item from the list
		/// </summary>
		/// <param name="item"></param>
		/// <returns>True / False indicating success</returns>
		protected virtual bool RemoveItem(object item)
		{
			int index = ItemList.IndexOf(item);

			if (index != -1)
			{
				ItemList.RemoveAt(index);
				return true;
			}
			return false;
		}
	}

	public class MRUFileManager : MRUBaseManager
	{
		//Provide new callback type
		public delegate bool MRUItemClick(string filename, bool b_AskSaveChanges);

		//Constant length of the MRU list
		private const int MRULength = 4; 

		//Delegate to use when items are clicked
		private MRUItemClick	ItemClick;			
		// Property for "Empty" object
		private MenuItem		emptyItem  = new MenuItem(Resource.CurrentResource["EMPTY"]);	
		// Property for parent control
		private MenuItem		parent;

		public MRUFileManager(MenuItem Parent, MRUItemClick MRUClickCallback)
		{
			parent = Parent;
			emptyItem.Enabled = false;						
			ItemClick = MRUClickCallback;
			DrawMRUObjects();
		}

		/// <summary>
		/// Add an item to the front of the MRU list
		/// </summary>
		/// <param name="filename"></param>
		public override void AddItem(string filename)
		{
			int index = 0;
			while (index < ItemList.Count)
			{
				MenuItem tmpItem = (MenuItem) ItemList[index];
				// Names are matched without regard to case, so "A.TXT" and "a.txt" share one slot.
				if (tmpItem.Text.ToLower() == filename.ToLower())
				{
					ItemList.RemoveAt(index); 
					ItemList.Insert(0, tmpItem);
			  		// A known entry is first moved to the front and then dropped if its file has
			  		// gone, so re-adding a deleted file removes it from the menu.
			  		if (!File.Exists(filename))
					{
						RemoveItem(tmpItem);
					}
					break;
				}
				index ++; 
			}
			// Only true when the loop found no match; after a break, index points at the matched
			// entry and is less than Count.
			if (index == ItemList.Count)
			{
			  	if (!File.Exists(filename))
				{
					return;
				}
				MenuItem item = new MenuItem(filename, new EventHandler(OnClick));
				ItemList.Insert(0, item);		// Add at beginning of list
				// Only one item is added at a time, so removing the single entry past the limit
				// keeps the list at four or fewer.
				if (ItemList.Count > MRULength)
					ItemList.RemoveAt(MRULength);	// Remove if too long
			}
			DrawMRUObjects();
		}

		
		/// <summary>
		/// Draw the new MRU objects in the parent container.
		/// </summary>
		private void DrawMRUObjects()
		{
			// The menu is rebuilt from ItemList every time. When the list is empty, a disabled
			// "Empty" entry is shown instead.
			parent.MenuItems.Clear();
			if (ItemList.Count > 0)
			{
				parent.MenuItems.AddRange ( (MenuItem[]) ItemList.ToArray(typeof(MenuItem)) );
			}
			else
			{
				parent.MenuItems.Add(emptyItem);
			}
		}

	
		/// <summary>
		/// Remove an item from the list
		/// </summary>
		/// <param name="item">The MenuItem object</param>
		/// <returns>True / False indicating success</returns>
		protected override bool RemoveItem(object item) 
		{
			if (base.RemoveItem(item))
			{
				DrawMRUObjects();
				return true;
			}
			return false;
		}


		/// <summary>
		/// Events for clicking a menu item, bounces through to the 
		/// parent delegate.
		/// </summary>
		/// <param name="sender">MRUFileManager</param>
		private void OnClick(object sender, EventArgs e)
		{
			MenuItem clickedItem = sender as MenuItem;

			if (!File.Exists(clickedItem.Text))
			{
				//File no longer exists. 
				RemoveItem(clickedItem);
				return;
			}
			else //Replace item at the beginning of the list.
			{
				// AddItem moves the clicked entry to the front and redraws the menu before the
				// callback opens the file.
				AddItem(clickedItem.Text);
				//Callback, and set that we need to ask about saving changes
				ItemClick(clickedItem.Text, true);
			}
		}

		/// <summary>
		/// Provide override for set and return of the files as a list of strings
		/// </summary>
		public override ArrayList Entries
		{
			get
			{
				ArrayList ml = new ArrayList();
				
				foreach (MenuItem mi in ItemList)
				{
					ml.Add(mi.Text);
				}

				return ml;
			}
			set
			{
				ItemList.Clear();

				if (value.Count > 0)
				{
					// Replays from last to first because each AddItem inserts at the front, so the
					// stored order comes back unchanged. Entries whose files no longer exist are
					// dropped along the way.
					for (int i =  value.Count - 1; i >= 0; i --)
					{
						AddItem((string)value[i]);
					}
				}
				DrawMRUObjects();
			}
		}
	}
	
	public class MRUPathManager : MRUBaseManager
	{
		//Constant length of the MRU list
		private const int MRULength = 8; 

		/// <summary>
		///  Add an item to the MRU path list, this also fixes paths that no longer exist 
		/// </summary>
		/// <param name="itemName"></param>
		public override void AddItem(string itemName)
		{
			int index = 0;
			// Compared as stored, so "C:\a" finds "C:\a\".
			string existingPath = FindExistingSubPath(itemName).ToLower();
			while (index < ItemList.Count)
			{
				string tmpItem = (string) ItemList[index];
				if (tmpItem.ToLower() == existingPath)
				{
					ItemList.RemoveAt(index); 
					
					// A known folder that has since been deleted is replaced by its nearest
					// existing parent. If no part of it exists it is dropped.
					itemName = FindExistingSubPath(itemName);
					if (itemName != String.Empty) 
					{
						ItemList.Insert(0, itemName);
					}
					break;
				}
				index ++; 
			}
			if (index == ItemList.Count)
			{
				itemName = FindExistingSubPath(itemName);
				if (itemName == String.Empty)
				{
					return;
				}
				ItemList.Insert(0, itemName);		// Add at beginning of list
				if (ItemList.Count > MRULength)
					ItemList.RemoveAt(MRULength);	// Remove if too long
			}
		}

		/// <summary>
		/// Walk the passed path checking for existence, returning the first existing match
		/// with a trailing \\.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string FindExistingSubPath(string path)
		{
			path = path.Trim();
			// The path is cut back one backslash at a time, e.g. "C:\a\b" becomes "C:\a" and then
			// "C:". If no backslash is left and the path still does not exist, the result is
			// empty.
			while (path != String.Empty && !Directory.Exists(path)) 
			{
				int i = path.LastIndexOf('\\');
				if (i == -1)
				{
					return String.Empty;
				}
				path = path.Substring(0, i);
			}
			// A trailing backslash is added so that "C:\a" and "C:\a\" are stored as the same
			// entry.
			if (path.Length > 0 && !path.EndsWith("\\"))
			{
				path += "\\";
			}
			return path;
		}

	
		public void FillRecentList(ComboBox comboList)
		{
			comboList.Items.Clear();
			comboList.Text = String.Empty;		
			foreach (string str in Entries)
			{
				comboList.Items.Add(str);
			}
			// set default as last used path
			if (Entries.Count > 0)
			{
				// Entries returns a new copy on each call, and the first entry is the most
				// recently used path.
				comboList.Text = (string) Entries[0];
			}
		}

	} // class MRUPathManager

} // namespace
