/*
 * Lets UI code manage host document windows through an object identifier: create, show and close
 * them, and check whether one is open or focused.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	public interface IHostService
	{
		List<IPaintDocument> Documents { get; }
		void ShowWindow(object id);
		void CloseDocument(object id);
		bool IsDocumentOpen(object id);
		IPaintDocument CreateDocumentWindow(object id, Control child, string caption);
		/// <summary>
		/// Maps each controller Guid to a string.
		/// </summary>
		Dictionary<Guid, string> GetPreferredControllers();
		bool IsDocumentFocused(object id);
	}
}
