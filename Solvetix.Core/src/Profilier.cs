/*
 * Times named sections of work by keeping a stack of open items in static, process-wide state.
 * Start clears everything and opens a root item, StartItem and StopItem nest further items, and
 * StopAndDump closes any still open and returns and traces a report of milliseconds and hit counts
 * per item. Every call does nothing unless Configuration.UseProfiler and _profilingenabled are
 * both true; StopAndDump then returns an empty string.
 */
using System;
using System.Collections;
using System.Diagnostics;

namespace Solvetix.Core
{
	public class Profilier
	{
		protected static bool _profilingenabled=true;
		protected static ArrayList _itemStack = new ArrayList();
		protected static Hashtable _itemTicks = new Hashtable();
		protected static Hashtable _itemHits = new Hashtable();
		
		protected static int _currentItemTicks;
		protected static int _totalTicks;
		protected static string _profilename;
		
		public Profilier()
		{		
		}

		public static void Start(string startItem, string name)
		{
			if(!Configuration.UseProfiler) return;
			if(!_profilingenabled) return;

			_itemStack.Clear();
			_itemTicks.Clear();
			_itemHits.Clear();
			_totalTicks=Environment.TickCount;
			_profilename=name;
			StartItem(startItem);
			System.Diagnostics.Trace.WriteLine("***Profiling started:"+_profilename);
		}
		public static void StartItem(string item)
		{
			if(!Configuration.UseProfiler) return;
			if(!_profilingenabled) return;
			
			string lastItem;
			if (_itemStack.Count > 0)
			{
				lastItem = _itemStack[_itemStack.Count - 1] as string;
				// Elapsed time goes to the item on top of the stack, so a parent excludes its
				// children: parent starts at 1000, child starts at 1300, child stops at 1500,
				// parent stops at 1600, giving parent 300+100=400 and child 200.
				_itemTicks[lastItem]=(int) _itemTicks[lastItem]+Environment.TickCount-_currentItemTicks;
			}
			_currentItemTicks=Environment.TickCount;
			_itemStack.Add(item);
			// Starting a name again adds to its existing total and hit count rather than resetting
			// them.
			if(!_itemTicks.ContainsKey(item)) {
				_itemTicks[item]=0;
			}

			if(_itemHits.ContainsKey(item))
				_itemHits[item]= (int) _itemHits[item] + 1;
			else
				_itemHits[item]= 1;
		}

		public static void StopItem(string item)
		{
			if(!Configuration.UseProfiler) return;
			if(!_profilingenabled) return;
			
			// Only the item on top of the stack may be stopped; any other name throws, naming the
			// expected item.
			if(((string)_itemStack[_itemStack.Count-1])!=item)
				throw new Exception("Wrong item '"+item+"' stopped, expected '"+_itemStack[_itemStack.Count-1].ToString());
    		
			_itemTicks[item]=(int) _itemTicks[item]+Environment.TickCount-_currentItemTicks;
			
			// The top entry is removed by index, so with a repeated name on the stack the outer
			// entries stay in place.
			_itemStack.RemoveAt(_itemStack.Count-1);
			_currentItemTicks=Environment.TickCount;
		}

		public static string StopAndDump()
		{
			if(!Configuration.UseProfiler) return "";
			if(!_profilingenabled) return "";
			
			string result="";
			// A null or empty name means no Start was called since the last dump, which clears the
			// name below.
			if(string.IsNullOrEmpty(_profilename)) {
				result="Secondary profile stop, ignored";
			}
			else {
			// From here _totalTicks holds elapsed milliseconds instead of the start tick count.
			_totalTicks=Environment.TickCount-_totalTicks;
			// Walks from the top down so each StopItem call matches the current top item.
			for(int i=_itemStack.Count-1;i>=0;i--)
				StopItem((string)_itemStack[i]);

			result+="***Profiling stopped: "+_profilename+", total ms:"+_totalTicks+"\n";
			foreach(string key in _itemTicks.Keys) {
				result+=key+"\t"+_itemTicks[key].ToString()+"ms\t"+_itemHits[key].ToString()+" hit(s)\n";
			}

			_profilename="";
			}
			
			Trace.Write(result);
			return result;
		}

	}
}
