/*
 * Splits one width among customer, project and task columns. Each column starts with a fixed share
 * of BoundWidth, a column whose widest name fits shrinks to that name's width, and the room it
 * frees goes to columns that are too narrow. GetMaxLen supplies the widest-name values by
 * measuring text, and Calculate returns the three widths and keeps them in the Calculated
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace ALBEZO.Modules.Timesheet
{
	public class TaskItemWidth
	{
		/// <summary>
		/// Customer컬럼의 최대 표시 너비 비율
		/// </summary>
		private const float MaxAllowedCustomerPercent = 0.25f;
		/// <summary>
		/// Project컬럼의 최대 표시 너비 비율
		/// </summary>
		private const float MaxAllowedProjectPercent = 0.25f;
		/// <summary>
		/// Task컬럼의 최대 표시 너비 비율
		/// </summary>
		private const float MaxAllowedTaskPercent = 0.5f;

		/// <summary>
		/// 전체 Customer이름중 가장 큰 것의 길이
		/// </summary>
		public int CustomerMaxWidth { get; set; }
		/// <summary>
		/// 전체 Project이름중 가장 큰 것의 길이
		/// </summary>
		public int ProjectMaxWidth { get; set; }
		/// <summary>
		/// 전체 Task이름중 가장 큰 것의 길이
		/// </summary>
		public int TaskMaxWidth { get; set; }
		/// <summary>
		/// 작업해야하는 전체 영역 크기
		/// </summary>
		public int BoundWidth { get; set; }

		public int CalculatedCustomerWidth { get; private set; }
		public int CalculatedProjectWidth { get; private set; }
		public int CalculatedTaskWidth { get; private set; }

		/// <summary>
		/// Set the three max widths and BoundWidth before each call, since 15 is added to the
		/// stored maxima in place. Example: BoundWidth 400 and names 40, 120 and 250 wide give
		/// budgets 100/100/200, needs 55/135/265 and rests 45/-35/-65. Customer shrinks to 55 and
		/// gives its 45 to task, so the result is 55, 100, 245.
		/// </summary>
		public void Calculate(out int customerWidth, out int projectWidth, out int taskWidth)
		{
			// 타이틀스트링의 오른쪽 padding + separator선 + FLAG column padding 이 15 
			this.CustomerMaxWidth += 15;
			this.ProjectMaxWidth += 15;
			this.TaskMaxWidth += 15;

			// Convert.ToInt32 rounds each float share to the nearest integer, so the three budgets
			// may not add up exactly to BoundWidth.
			int CustomerOriginWidth = Convert.ToInt32(this.BoundWidth * MaxAllowedCustomerPercent);
			int ProjectOriginWidth = Convert.ToInt32(this.BoundWidth * MaxAllowedProjectPercent);
			int TaskOriginWidth = Convert.ToInt32(this.BoundWidth * MaxAllowedTaskPercent);

			int customerWidth_ = CustomerOriginWidth;
			int projectWidth_ = ProjectOriginWidth;
			int taskWidth_ = TaskOriginWidth;

			// A positive rest is spare room in the column's share; a negative rest is how far the
			// widest name overflows it.
			int CustomerRestWidth = CustomerOriginWidth - this.CustomerMaxWidth;
			int ProjectRestWidth = ProjectOriginWidth - this.ProjectMaxWidth;
			int TaskRestWidth = TaskOriginWidth - this.TaskMaxWidth;

			int moved = 0;
			
			// A customer surplus goes to task first, and only what is left goes to project; the
			// project and task blocks below see rests already changed here.
			if (CustomerRestWidth > 0)
			{
				customerWidth_ = this.CustomerMaxWidth;

				if (TaskRestWidth < 0)
				{
					// Moves the smaller of surplus and deficit: surplus 45 against deficit 65
					// moves 45, and surplus 80 against 65 moves 65.
					moved = CustomerRestWidth - System.Math.Abs(TaskRestWidth) > 0 ? System.Math.Abs(TaskRestWidth) : CustomerRestWidth;
					taskWidth_ += moved;
					TaskRestWidth += moved;
					CustomerRestWidth -= moved;
				}

				if (ProjectRestWidth < 0 && CustomerRestWidth > 0)
				{
					moved = CustomerRestWidth - System.Math.Abs(ProjectRestWidth) > 0 ? System.Math.Abs(ProjectRestWidth) : CustomerRestWidth;
					projectWidth_ += moved;
					ProjectRestWidth += moved;
					CustomerRestWidth -= moved;
				}
			}

			if (ProjectRestWidth > 0)
			{
				projectWidth_ = this.ProjectMaxWidth;

				if (TaskRestWidth < 0)
				{
					moved = ProjectRestWidth - System.Math.Abs(TaskRestWidth) > 0 ? System.Math.Abs(TaskRestWidth) : ProjectRestWidth;
					taskWidth_ += moved;
					TaskRestWidth += moved;
					ProjectRestWidth -= moved;
				}

				if (CustomerRestWidth < 0 && ProjectRestWidth > 0)
				{
					moved = ProjectRestWidth - System.Math.Abs(CustomerRestWidth) > 0 ? System.Math.Abs(CustomerRestWidth) : ProjectRestWidth;
					customerWidth_ += moved;
					CustomerRestWidth += moved;
					ProjectRestWidth -= moved;
				}
			}

			// A task surplus goes to project first, then to customer.
			if (TaskRestWidth > 0)
			{
				taskWidth_ = this.TaskMaxWidth;

				if (ProjectRestWidth < 0)
				{
					moved = TaskRestWidth - System.Math.Abs(ProjectRestWidth) > 0 ? System.Math.Abs(ProjectRestWidth) : TaskRestWidth;
					projectWidth_ += moved;
					ProjectRestWidth += moved;
					TaskRestWidth -= moved;
				}

				if (CustomerRestWidth < 0 && TaskRestWidth > 0)
				{
					moved = TaskRestWidth - System.Math.Abs(CustomerRestWidth) > 0 ? System.Math.Abs(CustomerRestWidth) : TaskRestWidth;
					customerWidth_ += moved;
					CustomerRestWidth += moved;
					TaskRestWidth -= moved;
				}
			}

			customerWidth = this.CalculatedCustomerWidth = customerWidth_;
			projectWidth = this.CalculatedProjectWidth = projectWidth_;
			taskWidth = this.CalculatedTaskWidth = taskWidth_;
		}

		/// <summary>
		/// Sorts the caller's list in place by character count, longest first, and measures only
		/// that string in the given font, so a shorter string that renders wider is not measured;
		/// an empty list makes strs[0] throw.
		/// </summary>
		public static int GetMaxLen(List<string> strs, Graphics graphics, Font font)
		{
			strs.Sort((a, b) => a.Length.CompareTo(b.Length));
			strs.Reverse();

			return (int)graphics.MeasureString(strs[0], font).Width;
		}
	}
}
