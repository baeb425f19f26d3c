/*
 * Holds the service host name, client database name and main window shared by the application. It
 * also renews the user session on each timer tick, opens edit sheets from the Xml folder under the
 * startup path and registers them in the shared XForm.Sheets collection, and asks for confirmation
 * before closing every registered sheet. Printing saves the sheet and works out a report base
 * name. It then lets the user pick a matching style file, or creates a default report file, before
 * showing the report designer or printing directly.
 */
using System.ComponentModel;

using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using XmlForm.XReport;

namespace Basic
{
	public class Basic
	{
        //服务主机名称
        public static string HostName;
        
        //客户端数据库名
        public static string DatabaseName;
		
		//主窗体
		public static System.Windows.Forms.Form MainForm;
		
		public Basic()
		{
		}

		/// <summary>
		/// Meant as a timer tick handler. The timer is disabled while the renewal runs so it cannot
		/// tick again meanwhile. Any exception is swallowed so the timer is always re-enabled.
		/// </summary>
		public void UserRenewal(Object sender, EventArgs e)
		{
			System.Windows.Forms.Timer timer=(System.Windows.Forms.Timer)sender;
			timer.Enabled=false;
			try
			{
				XmlForm.DataAccessProxy.User UserProxy=new XmlForm.DataAccessProxy.User();
				UserProxy.UserRenewal(HostName);
			}
			catch
			{}
			timer.Enabled=true;
		}
        #region Open表单(parent,SheetName,xsdName,xmlName)
		public static XmlForm.XForm.XForm Open(XmlForm.XForm.XForm parent,string SheetName,string xsdName,string xmlName)
		{
            string xsdPath = Application.StartupPath + @"\Xml\" + xsdName;
            string xmlPath = Application.StartupPath + @"\Xml\" + xmlName;
			EditForm.EditForm XForm=new EditForm.EditForm(parent,SheetName,DatabaseName,xsdPath,xmlPath);
            XmlForm.XForm.XForm.Sheets.Add(SheetName,XForm);
			XForm.Show();
			return XForm;
		}
        #endregion

		#region 退出主窗体
		public void MainFormClose(object sender, System.ComponentModel.CancelEventArgs e)
		{
			DialogResult MsgReturn=MessageBox.Show("您真的要退出吗？", "退出系统", MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
			if (MsgReturn == DialogResult.Yes) 
			{
				try
				{
					// Closes forms from a copied array rather than enumerating Sheets directly
					// while each form closes.
					Array SheetArray=Array.CreateInstance(typeof(XmlForm.XForm.XForm),XmlForm.XForm.XForm.Sheets.Count);
					XmlForm.XForm.XForm.Sheets.Values.CopyTo(SheetArray,0);
					foreach(XmlForm.XForm.XForm XForm in SheetArray)
					{
						XForm.Close();
					}
				}
				catch (System.Exception ex)
				{
					MessageBox.Show("系统未能正常退出。原因："+ex.Message,"警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);	
				}
			}
			else
			{
				// Answering No cancels the close, so the main window stays open.
				e.Cancel = true;
			}
		}
		#endregion


		#region 打印的函数
		public void Print(XmlForm.XForm.XForm bf,bool IsWithDesign,string FileName)
		{
			try
			{		
				if(bf!=null)bf.Save(false);	
				string PrintFileName=GetPrintFileName(bf,FileName);
				
				string RptName=GetPrintExtendName(PrintFileName);
				// Null means the user cancelled style selection. An empty string means no style
				// variant exists and the base report is used.
				if(RptName==null)return;
				
				Cursor.Current=Cursors.WaitCursor;
                Report PrintReport;
				PrintReport=new Report(bf,PrintFileName,RptName);
				if(IsWithDesign)
				{
					PrintReport.ShowDialog();	
					PrintReport.Dispose();
				}
				else
				{
					PrintReport.InitDirectPrint();
					PrintReport.Print();
					PrintReport.Dispose();
					PrintReport.Close();
				}
				PrintReport=null;
				Application.DoEvents();
				Application.DoEvents();
				Cursor.Current=Cursors.Default;
			}
			catch(System.Exception ex)
			{
				Cursor.Current=Cursors.Default;
				MessageBox.Show(ex.Message,"提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);	
			}
		}
		/// <summary>
		/// A blank FileName falls back to the sheet's RptName, then to SheetName plus ".rpt.xml".
		/// Only the last path segment is kept. For a name ending in ".rpt.xml", only the text
		/// before the first dot remains, e.g. "C:\x\Order.v2.rpt.xml" gives "Order".
		/// </summary>
		private string GetPrintFileName(XmlForm.XForm.XForm bf,string FileName)
		{
			string PrintFileName;
			if(FileName==null || FileName.Trim()=="")
			{	
				PrintFileName=bf.RptName;
				if(PrintFileName==null || PrintFileName.Trim()=="")PrintFileName=bf.SheetName+".rpt.xml";
			}
			else
			{
				PrintFileName=FileName.Trim();	
			}

			string[] ar=PrintFileName.Split('\\');
			PrintFileName=ar[ar.Length-1];
			if(PrintFileName.EndsWith(".rpt.xml"))
			{
				string[] arr=PrintFileName.Split('.');
				PrintFileName=arr[0];
			}

			return PrintFileName;
		}
		private string GetPrintExtendName(string FileName)
		{
			string UserDataPath=Application.StartupPath+@"\Xml\";
			// Finds style variants such as "Order.A4.rpt.xml" for base name "Order".
			string[] XMLFILESARR=Directory.GetFiles(UserDataPath,FileName+".*.rpt.xml");
			
			SelectStyle frmSel=new SelectStyle(XMLFILESARR,Application.StartupPath+@"\Xml\");
			string RptName="";
			if(XMLFILESARR.Length>0)
			{
				DialogResult DR=frmSel.ShowDialog();
				frmSel.Dispose();
				Application.DoEvents();
				if(DR!=DialogResult.OK)return null;
				RptName=frmSel.SelectValue;
			}
			else
			{
				frmSel.Dispose();
				// With no variants, a default report file is created only if the base file is
				// missing, and an empty name is returned.
				string RptFile=UserDataPath+FileName+".rpt.xml";
				if(!File.Exists(RptFile))
				{
					CreatReport CR=new CreatReport(RptFile);
					CR.SetupReport();
				}
			}
			return RptName;
		}
		#endregion

	}
	

}
