/*
 * Keeps NavigationItem objects as a tree addressed by slash-separated paths such as "/File/Open".
 * Add takes off the first segment with SplitPath and finds or creates the matching item on this
 * level with FindNode. If the path ends there, it copies the caller's item onto that node;
 * otherwise it passes the rest of the path to the node's SubItems. Missing levels are therefore
 * filled with placeholder items. The CollectionBase hooks reject any value whose runtime type is
 * not exactly NavigationItem.
 */
using System;

using System.Collections;


using System.Drawing;





namespace Rensatix.Windows.UI.Framework

{
	/// <summary>

	/// NaigationTree 는 CollectionBase 를 상속하여, NaigationItem 객체만을 포함하는

	/// 트리 구조형 데이터 타입이다.

	/// </summary>	

	public class NavigationTree : CollectionBase

	{

		/// <summary>

		/// 컬렉션 리스트로부터 NaigationItem 인스턴스를 인덱스로 가져온다.

		/// </summary>

		public NavigationItem this[int index]

		{

            get { return (NavigationItem)List[index]; }

            set { List[index] = value; }

		}



        public void Add(NavigationItem value, string path)

		{

			string subs;

			// For "/File/Open" this yields treeNode "File" and subs "/Open"; for "/File" subs is
			// empty.
			string treeNode = SplitPath(path, out subs);



			NavigationItem item = FindNode(treeNode);



			if(item == null)

			{

                // Placeholder for a level not seen before; its fields are overwritten below if the
                // path ends at this level.
                item = new NavigationItem(string.Format("/{0}", treeNode), treeNode, null,  "", null, null, true);

                List.Add(item);



				item.TreeNode = treeNode;

			}



			// The path ends here, so the given item's data is copied onto the found or placeholder
			// node rather than value itself being stored; a later Add with the same path
			// overwrites these fields again.
			if(subs == "")

			{

				item.Image = value.Image;

                item.ItemName = value.ItemName;

                item.ItemPath = value.ItemPath;

				item.ClassType = value.ClassType;

				item.Method = value.Method;

			    item.Module = value.Module;

				item.SmartCall = value.SmartCall;

			}



			if(subs != "")

                item.SubItems.Add(value, subs);

		}



        public bool Contains(NavigationItem value)

		{

			return List.Contains(value);

		}



        public NavigationItem FindNode(string treeNode)

        {

            // Linear search of this level only, returning the first item with that TreeNode;
            // deeper levels are not searched.
            foreach (NavigationItem item in List)

                if (item.TreeNode == treeNode)

                    return item;



            return null;

        }



        public int IndexOf(NavigationItem value)

		{

			return List.IndexOf(value);

		}



        public void Insert(int index, NavigationItem value)

		{

			List.Insert(index, value);

		}



		//

		// 처리  : 컬렉션리스트에 NaigationItem 인스턴스만 삽입하도록 검증 

		//

		protected override void OnInsert(int index, object value)

		{

            // Exact type comparison, so instances of types derived from NavigationItem are
            // rejected as well.
            if (value.GetType() != Type.GetType("Rensatix.Windows.UI.Framework.NavigationItem"))

                throw new ArgumentException(

                    "value must be of type Rensatix.Windows.UI.Framework.NavigationItem.",

                    "value");

		}



		// 

		// 처리  : 컬렉션 리스트에서 NaigationItem 인스턴스만 제거하도록 검증

		//

		protected override void OnRemove(int index, object value)

		{

            if (value.GetType() != Type.GetType("Rensatix.Windows.UI.Framework.NavigationItem"))

                throw new ArgumentException(

                    "value must be of type Rensatix.Windows.UI.Framework.NavigationItem.",

                    "value");

		}



		//

		// 처리  : 컬렉션 리스트에서 NaigationItem 인스턴스만 변경 가능토록 검증

        //

		protected override void OnSet(int index, object oldValue, object newValue)

		{

            if (newValue.GetType() != Type.GetType("Rensatix.Windows.UI.Framework.NavigationItem"))

                throw new ArgumentException(

                    "newValue must be of type Rensatix.Windows.UI.Framework.NavigationItem.",

                    "newValue");

		}



		//

		// 처리  : NaigationItem 인스턴스만 검증되도록 처리

		//

		protected override void OnValidate(object value)

		{

            if (value.GetType() != Type.GetType("Rensatix.Windows.UI.Framework.NavigationItem"))

                throw new ArgumentException(

                    "value must be of type Rensatix.Windows.UI.Framework.NavigationItem.");

		}



        public void Remove(NavigationItem value)

		{

			List.Remove(value);

		}



		//

		// 처리  : 풀다운 메뉴의 하위 경로를 분리하여 처리 

		//

		private string SplitPath(string path, out string subs)

		{

			// The search starts at index 1 to skip the leading slash, so path must begin with a
			// slash and be non-empty.
			int j = path.IndexOf("/", 1);



			if(j < 0)

			{

				subs = "";

				return path.Remove(0, 1);

			}



			subs = path.Remove(0, j);



			// Returns the text between the leading slash and the next one: for "/File/Open", j is
			// 5 and the result is "File".
			return path.Substring(1, (j - 1));

		}

	}

}
