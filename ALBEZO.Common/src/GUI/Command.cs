using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Win.UltraWinToolbars;

namespace ALBEZO.Common.GUI
{
	/// <summary>
	/// A named action shared by the main window's toolbar and menu tools and by the modules:
	/// enabling, hiding or executing it reaches every tool registered as one of its instances.
	/// </summary>
	public class Command
	{
		public delegate void ExecuteHandler(Command cmd);
		public delegate void UpdateHandler(Command cmd);

		private readonly string _tag;
		private bool _enabled = true;
		private bool _visible = true;
		private readonly CommandInstances _instances;
		internal CommandManager Manager;

		public event ExecuteHandler OnExecute;
		public event UpdateHandler OnUpdate;

		public Command(string tag, ExecuteHandler handlerExecute) : this(tag, handlerExecute, null)
		{
		}

		public Command(string tag, ExecuteHandler handlerExecute, UpdateHandler handlerUpdate)
		{
			_tag = tag;
			_instances = new CommandInstances(this);
			if (handlerExecute != null)
				OnExecute += handlerExecute;
			if (handlerUpdate != null)
				OnUpdate += handlerUpdate;
		}

		public string Tag
		{
			get { return _tag; }
		}

		public CommandInstances CommandInstances
		{
			get { return _instances; }
		}

		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				foreach (object item in _instances)
					Manager.GetCommandExecutor(item).Enable(item, value);
			}
		}

		public bool Visible
		{
			get { return _visible; }
			set
			{
				_visible = value;
				foreach (object item in _instances)
					Manager.GetCommandExecutor(item).Visible(item, value);
			}
		}

		public void Execute()
		{
			if (OnExecute != null)
				OnExecute(this);
		}

		internal void ProcessUpdates()
		{
			if (OnUpdate != null)
				OnUpdate(this);
		}
	}

	/// <summary>
	/// The tools (toolbar buttons, menu items) through which a command is reached.
	/// </summary>
	public class CommandInstances : IEnumerable
	{
		private readonly ArrayList _items = new ArrayList();
		private readonly Command _command;

		internal CommandInstances(Command command)
		{
			_command = command;
		}

		public void Add(object instance)
		{
			_items.Add(instance);
			CommandExecutor executor = _command.Manager.GetCommandExecutor(instance);
			executor.InstanceAdded(instance, _command);
			executor.Enable(instance, _command.Enabled);
			executor.Visible(instance, _command.Visible);
		}

		public void Add(object[] instances)
		{
			foreach (object instance in instances)
				Add(instance);
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return _items.GetEnumerator();
		}
	}

	/// <summary>
	/// Commands by their tag. A command added under a tag already listed takes its place (a module
	/// made anew adds its commands again); tools keep the command they were added to.
	/// </summary>
	public class CommandsList : IEnumerable
	{
		private readonly Hashtable _commands = new Hashtable();
		private readonly CommandManager _manager;

		internal CommandsList(CommandManager manager)
		{
			_manager = manager;
		}

		public Command this[string tag]
		{
			get { return (Command)_commands[tag]; }
		}

		public void Add(Command command)
		{
			command.Manager = _manager;
			_commands[command.Tag] = command;
		}

		public IEnumerator GetEnumerator()
		{
			return _commands.Values.GetEnumerator();
		}
	}

	/// <summary>
	/// Holds the commands and the executors that apply a command's state to each kind of tool.
	/// </summary>
	public class CommandManager : Component
	{
		private readonly CommandsList _commands;
		private readonly Hashtable _executors = new Hashtable();

		public CommandManager()
		{
			_commands = new CommandsList(this);
			RegisterCommandExecutor(typeof(ToolBase), new ToolbarCommandExecutor());
		}

		public CommandsList Commands
		{
			get { return _commands; }
		}

		public void RegisterCommandExecutor(Type type, CommandExecutor executor)
		{
			_executors[type] = executor;
		}

		internal CommandExecutor GetCommandExecutor(object instance)
		{
			Type type = instance.GetType();
			while (type != null && !_executors.ContainsKey(type))
				type = type.BaseType;
			return (CommandExecutor)_executors[type];
		}
	}

	/// <summary>
	/// Applies a command to toolbar and menu tools; a click on the tool executes the command.
	/// </summary>
	public class ToolbarCommandExecutor : CommandExecutor
	{
		public override void InstanceAdded(object item, Command cmd)
		{
			ToolBase tool = (ToolBase)item;
			tool.ToolClick -= new ToolClickEventHandler(tool_ToolClick);
			tool.ToolClick += new ToolClickEventHandler(tool_ToolClick);
			base.InstanceAdded(item, cmd);
		}

		public override void Enable(object item, bool bEnable)
		{
			((ToolBase)item).SharedProps.Enabled = bEnable;
		}

		public override void Check(object item, bool bCheck)
		{
		}

		public override void Visible(object item, bool visible)
		{
			((ToolBase)item).SharedProps.Visible = visible;
		}

		private void tool_ToolClick(object sender, ToolClickEventArgs args)
		{
			GetCommandForInstance(sender).Execute();
		}
	}
}
