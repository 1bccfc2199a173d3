// Stands in for the host's workflow framework (Brimeto.SCS900.Framework.Workflow): a workflow made of
// panel tasks, the task events the workflow dialog raises, and the control table a task lays out.
// Plain stand-in for the host's workflow engine, but it holds real state: the workflow keeps its tasks
// and the active one; the table keeps its cells and column widths; the action runner runs actions.
using System;
using System.Collections.Generic;
using Brimeto.Notelib;
using Brimeto.SCS900.UI;

namespace Brimeto.SCS900.Framework.Workflow
{
    /// <summary>One task of a panel-based workflow (one expandable panel or tab).</summary>
    public class WorkflowPanelTask
    {
        public WorkflowPanelTask(NLSmartString taskName)
        {
            TaskName = taskName ?? NLSmartString.Empty;
        }

        public NLSmartString TaskName { get; set; }
        /// <summary>True while this task's panel is the open one.</summary>
        public bool IsActive { get; set; }
        /// <summary>True when the task only posts a command and shows no body.</summary>
        public bool PostCommandOnly { get; set; }
        public bool IsTaskHidden { get; set; }
        /// <summary>The workflow the task belongs to (set by PanelBasedWorkflow.AddTask).</summary>
        public PanelBasedWorkflow Workflow { get; internal set; }

        public override string ToString()
        {
            return TaskName.ToString();
        }
    }

    /// <summary>A workflow shown as a dialog of panel tasks.</summary>
    public class PanelBasedWorkflow
    {
        private readonly List<WorkflowPanelTask> m_tasks = new List<WorkflowPanelTask>();

        public PanelBasedWorkflow(NLSmartString title)
        {
            Title = title ?? NLSmartString.Empty;
        }

        public NLSmartString Title { get; set; }

        public IList<WorkflowPanelTask> Tasks
        {
            get { return m_tasks.AsReadOnly(); }
        }

        public WorkflowPanelTask AddTask(WorkflowPanelTask task)
        {
            task.Workflow = this;
            m_tasks.Add(task);
            return task;
        }

        /// <summary>The task that is active, or null.</summary>
        public WorkflowPanelTask ActiveTask
        {
            get { return m_tasks.Find(delegate(WorkflowPanelTask t) { return t.IsActive; }); }
        }

        /// <summary>Makes one task the active one (null: none).</summary>
        public void Activate(WorkflowPanelTask task)
        {
            foreach (WorkflowPanelTask t in m_tasks)
                t.IsActive = t == task;
        }
    }

    /// <summary>A task was asked for (opened, activated, deactivated, or asked to start editing).</summary>
    public class TaskEventArgs : EventArgs
    {
        public TaskEventArgs(WorkflowPanelTask task)
            : this(task, NextPanelActionType.NONE)
        {
        }

        public TaskEventArgs(WorkflowPanelTask task, NextPanelActionType actionType)
        {
            Task = task;
            ActionType = actionType;
        }

        public WorkflowPanelTask Task { get; private set; }
        public NextPanelActionType ActionType { get; private set; }
    }

    public delegate void TaskEventHandler(object sender, TaskEventArgs e);

    /// <summary>The active task was accepted; NextTask is the one chosen next (or null).</summary>
    public class AcceptTaskEventArgs : EventArgs
    {
        public AcceptTaskEventArgs(WorkflowPanelTask task, WorkflowPanelTask nextTask)
        {
            Task = task;
            NextTask = nextTask;
        }

        public WorkflowPanelTask Task { get; private set; }
        public WorkflowPanelTask NextTask { get; private set; }
    }

    public delegate void AcceptTaskEventHandler(object sender, AcceptTaskEventArgs e);

    /// <summary>A grid of controls a task lays out row by row, with column widths in percent.</summary>
    public class GCGUIControlTable
    {
        private readonly object[,] m_cells;
        private readonly int[] m_columnWidths;

        public GCGUIControlTable(int columnCount, int rowCount)
        {
            m_cells = new object[columnCount, rowCount];
            m_columnWidths = new int[columnCount];
            for (int i = 0; i < columnCount; i++)
                m_columnWidths[i] = columnCount > 0 ? 100 / columnCount : 100;
        }

        /// <summary>How many layout steps the first column is moved to the left.</summary>
        public int StartColumnStep { get; set; }

        public int GetRowCount()
        {
            return m_cells.GetLength(1);
        }

        public int GetColumnCount()
        {
            return m_cells.GetLength(0);
        }

        public object GetCell(int column, int row)
        {
            return m_cells[column, row];
        }

        public void SetCell(int column, int row, object control)
        {
            m_cells[column, row] = control;
        }

        /// <summary>The width of a column, in percent of the available width.</summary>
        public int GetColumnWidth(int column)
        {
            return m_columnWidths[column];
        }

        public void SetColumnWidth(int column, int percent)
        {
            m_columnWidths[column] = percent;
        }
    }

    /// <summary>Runs an action for the UI, showing that it is busy when the action may take long.</summary>
    public interface IActionRunner
    {
        void PerformAction(Action action, bool showWaitIndicator);
    }

    /// <summary>Runs the action at once, with the wait cursor while it runs when asked.</summary>
    public class ImmediateActionRunner : IActionRunner
    {
        public void PerformAction(Action action, bool showWaitIndicator)
        {
            if (action == null)
                return;
            System.Windows.Forms.Cursor previous = System.Windows.Forms.Cursor.Current;
            if (showWaitIndicator)
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                action();
            }
            finally
            {
                if (showWaitIndicator)
                    System.Windows.Forms.Cursor.Current = previous;
            }
        }
    }

    /// <summary>The host's workflow manager.</summary>
    public class WorkflowManager
    {
        private static WorkflowManager s_instance = new WorkflowManager();

        public static WorkflowManager Instance
        {
            get { return s_instance; }
            set { s_instance = value ?? new WorkflowManager(); }
        }

        /// <summary>A modifier that changes the values of one settings-args class.</summary>
        public Brimeto.SCS900.Framework.WorkflowArgs.WorkflowArgsQuickModifier CreateWorkflowArgsQuickModifier(Type argsType)
        {
            return new Brimeto.SCS900.Framework.WorkflowArgs.WorkflowArgsQuickModifier(argsType);
        }
    }
}
