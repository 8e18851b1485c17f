/*
 * Pulls reimbursement-head and employee-wise reimbursement-head lists from a REST endpoint as
 * JSON, shows them in a grid, and stores them through TransactionManager. Each load button sends a
 * GET request, deserializes the reply, binds the grid and caches the rows as a DataSet in view
 * state so that paging can rebind without another request; it then shows only its own save panel.
 * Each save button repeats the GET and saves every returned record, and the reimbursement-head
 * save first deactivates the existing heads. A timer counts lblTime down once per tick and, at
 * zero, runs both saves, with txtTime holding the restart value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Newtonsoft.Json;
using System.IO;
using System.Net;
using CeaseFireLibrary;

public partial class API_EMS_APIUpdate : System.Web.UI.Page
{
    /// <summary>
    /// View state keys behind the two properties below, so these values survive postbacks on this
    /// page only.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";

    /// <summary>
    /// Parses the stored value back from its string form and returns Guid.Empty when nothing has
    /// been stored yet; ClearControl resets it to that empty value.
    /// </summary>
    private Guid vsMasterID
    {
        get 
        {
            if (ViewState[kMasterID] != null)
            {
                return new Guid(ViewState[kMasterID].ToString());
            }
            return Guid.Empty;
        }
        set { ViewState[kMasterID] = value; }
    }

    /// <summary>
    /// Null until a load button has run; grid paging relies on this cached copy instead of calling
    /// the service again.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        get
        {
            if (ViewState[kMasterDataSet] != null)
            {
               return ViewState[kMasterDataSet] as DataSet;
            }
            return null;
        }
        set { ViewState[kMasterDataSet] = value; }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Sends users with no company name in session to the login page before any control is
            // set up.
            if (String.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }
            // Hidden on every request, so a message shows only for the request that raised it.
            this.MessageBox.Visible = false;
            SetCtrlFocus();
            // On first load only: sets the default countdown of 30 in both the input and the
            // label, and hides both save panels until a load button has run.
            if (this.Page.IsPostBack == false)
            {
                //--- Get The Module Name
                this.txtTime.Text = "30";
                this.lblTime.Text = "30" ;
                // Keeps the header text from the markup when the helper returns null or empty.
                string menuName = Helper.GetMenuName("FMS MANAGEMENT");
                if (string.IsNullOrEmpty(menuName) == false)
                {
                    this.lblheader.Text = menuName;
                }

                VisibleEnable(false);
            }
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Lets Enter in txtTime trigger btnRefresh; Page_Load and cancel both call this.
    /// </summary>
    private void SetCtrlFocus()
    {
        //--- Key Press
        EnterKeyHelper.AddAttributesTxtBoxToButton(txtTime, btnRefresh);
    }

    private void ClearControl()
    {
        this.vsMasterID = Guid.Empty;
    }

    private void DisableEnable(bool flag)
    {
    }

    /// <summary>
    /// Switches both save panels together; the load handlers call it with false and then show only
    /// their own panel, so after a load at most one panel is visible.
    /// </summary>
    private void VisibleEnable(bool flag)
    {
        htmlSaveReimbursentMaster.Visible = flag;
        htmlSaveEmpWiseReimbursentHead.Visible = flag;
    }

    /// <summary>
    /// Empties the grid, resets the master ID and hides both save panels.
    /// </summary>
    protected void btnCancel_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.grdMasterView.DataSource = null;
            this.grdMasterView.DataBind();
            ClearControl();
            SetCtrlFocus();
            DisableEnable(true);
            VisibleEnable(false);
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    protected void grdMasterView_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
    {
        try
        {
            // Without a cached set (no load has run yet) the page change is ignored and the grid
            // stays as it is.
            if (this.vsMasterDataSet != null)
            {
                this.grdMasterView.PageIndex = e.NewPageIndex;
                // The cached DataSet holds the converted list as its first table.
                this.grdMasterView.DataSource = this.vsMasterDataSet.Tables[0];
                this.grdMasterView.DataBind();
            }
            
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    protected void grdMasterView_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                // Hides the column at index 1 in both header and data rows so that headings stay
                // aligned with their cells; footer and pager rows are left alone.
                e.Row.Cells[1].Visible = false;
            }
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    protected void grdMasterView_RowCreated(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {

    }

    protected void btnReimbursentMaster_Click(object sender, EventArgs e)
    {
        try
        {
            CF_EMS_ReimbursentHead_API_Data objData = null;
            string url = "http://test.api.vendor.example/erp/api/rest/EMS/REIMBURSEMENTHEAD?tocken=YOUR_API_TOKEN";

            HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(url);
            wr.Method = "GET";
            wr.ContentType = "application/json";
            // A non-success HTTP status makes GetResponse throw; the catch below shows that error
            // in the message box.
            WebResponse wResponse = wr.GetResponse();
            Stream stream = wResponse.GetResponseStream();
            StreamReader strmReader = new StreamReader(stream);
            string JsonCtx = strmReader.ReadToEnd();
            stream.Dispose();
            strmReader.Dispose();
            // The reply is expected to wrap the records in a Data list; that list is bound
            // directly to the grid.
            objData = JsonConvert.DeserializeObject<CF_EMS_ReimbursentHead_API_Data>(JsonCtx);
            this.grdMasterView.DataSource = objData.Data;
            this.grdMasterView.DataBind();
            // The same list is also kept as a DataSet so that PageIndexChanging can rebind it
            // later.
            this.vsMasterDataSet = GenericConversion.ConvertToDataSet(objData.Data);
            DisableEnable(false);
            objData = new CF_EMS_ReimbursentHead_API_Data();
            objData.Status = true;
            // Order matters: both panels are hidden first, then only the reimbursement-head save
            // panel is shown.
            VisibleEnable(false);
            htmlSaveReimbursentMaster.Visible = true;
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Fetches the data again instead of using the grid's cached rows, so it saves what the service
    /// returns at the moment of the click.
    /// </summary>
    protected void btnSaveReimbursentMaster_Click(object sender, EventArgs e)
    {
        try
        {
            CF_EMS_ReimbursentHead_API_Data objData = null;
            string url = "http://test.api.vendor.example/erp/api/rest/EMS/REIMBURSEMENTHEAD?tocken=YOUR_API_TOKEN";

            HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(url);
            wr.Method = "GET";
            wr.ContentType = "application/json";
            WebResponse wResponse = wr.GetResponse();
            Stream stream = wResponse.GetResponseStream();
            StreamReader strmReader = new StreamReader(stream);
            string JsonCtx = strmReader.ReadToEnd();
            stream.Dispose();
            strmReader.Dispose();
            objData = JsonConvert.DeserializeObject<CF_EMS_ReimbursentHead_API_Data>(JsonCtx);
            // If the reply or its Data list is null, nothing is deactivated or saved, yet SUCCESS
            // is still shown below.
            if (objData != null)
            {
                if (objData.Data != null)
                {
                    // Runs once, before any record is saved, and only when Data is present.
                    TransactionManager.ReimbursentHeadDeactive();

                    foreach (ReimbursentHead objHead in objData.Data)
                    {
                        // Each record is saved with the current session's employee ID.
                        TransactionManager.SaveReimbursentMaster(objHead, SessionManager.EmployeeID);
                    }
                }
            }
            this.MessageBox.Show(Message.MessageType.Information, "SUCCESS");
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    protected void btnEmpWiseReimbursentHead_Click(object sender, EventArgs e)
    {
        try
        {
            CF_EMS_EmployeeWiseReimbursentHead_API_Data objData = null;
            string url = "http://test.api.vendor.example/erp/api/rest/EMS/EMPWISEREIMBURSEMENTHEAD?tocken=YOUR_API_TOKEN";

            HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(url);
            wr.Method = "GET";
            wr.ContentType = "application/json";
            WebResponse wResponse = wr.GetResponse();
            Stream stream = wResponse.GetResponseStream();
            StreamReader strmReader = new StreamReader(stream);
            string JsonCtx = strmReader.ReadToEnd();
            stream.Dispose();
            strmReader.Dispose();
            objData = JsonConvert.DeserializeObject<CF_EMS_EmployeeWiseReimbursentHead_API_Data>(JsonCtx);
            this.grdMasterView.DataSource = objData.Data;
            this.grdMasterView.DataBind();
            this.vsMasterDataSet = GenericConversion.ConvertToDataSet(objData.Data);
            DisableEnable(false);
            objData = new CF_EMS_EmployeeWiseReimbursentHead_API_Data();
            objData.Status = true;
            VisibleEnable(false);
            // Same sequence as the reimbursement-head load: hide both panels, then show only the
            // employee-wise save panel.
            htmlSaveEmpWiseReimbursentHead.Visible = true;
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Same fetch-and-save flow as the reimbursement-head save, but with no deactivation step
    /// before the loop.
    /// </summary>
    protected void btnSaveEmpWiseReimbursentHead_Click(object sender, EventArgs e)
    {
        try
        {
            CF_EMS_EmployeeWiseReimbursentHead_API_Data objData = null;
            string url = "http://test.api.vendor.example/erp/api/rest/EMS/EMPWISEREIMBURSEMENTHEAD?tocken=YOUR_API_TOKEN";

            HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(url);
            wr.Method = "GET";
            wr.ContentType = "application/json";
            WebResponse wResponse = wr.GetResponse();
            Stream stream = wResponse.GetResponseStream();
            StreamReader strmReader = new StreamReader(stream);
            string JsonCtx = strmReader.ReadToEnd();
            stream.Dispose();
            strmReader.Dispose();
            objData = JsonConvert.DeserializeObject<CF_EMS_EmployeeWiseReimbursentHead_API_Data>(JsonCtx);
            if (objData != null)
            {
                if (objData.Data != null)
                {
                    foreach (EmployeeWiseReimbursentHead objHead in objData.Data)
                    {
                        TransactionManager.SaveEmployeeWiseReimbursentHead(objHead, SessionManager.EmployeeID);
                    }
                }
            }
            this.MessageBox.Show(Message.MessageType.Information, "SUCCESS");
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Each tick counts the label down by one. When it reaches zero it goes back to the value in
    /// txtTime, and then both saves run.
    /// </summary>
    protected void tm_Tick(object sender, EventArgs e)
    {
        try
        {
            // The label holds the number of ticks left; for example, "3" becomes "2", then "1",
            // then "0", and the third tick triggers the saves.
            this.lblTime.Text = (GenericConversion.ConvertToInt16(this.lblTime.Text) - 1).ToString();
            // Using <= rather than == also catches a label that has gone negative.
            if (GenericConversion.ConvertToInt16(this.lblTime.Text) <= 0)
            {
                this.lblTime.Text = this.txtTime.Text;
                // Each save handler catches and shows its own errors, so a failure in the first
                // save does not stop the second.
                btnSaveReimbursentMaster_Click(sender, e);
                btnSaveEmpWiseReimbursentHead_Click(sender, e);
                // Sends the reset label and any save messages back in the partial postback.
                this.uppnlForAll.Update();
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The button text names the action that the next click will perform.
    /// </summary>
    protected void btnStopTimer_Click(object sender, EventArgs e)
    {
        try
        {
            if (this.tm.Enabled == true)
            {
                this.tm.Enabled = false;
                this.btnStopTimer.Text = "Start Timer";
            }
            else 
            {
                this.tm.Enabled = true;
                this.btnStopTimer.Text = "Stop Timer";
            }
        }
        catch (Exception)
        {
        }
    }

    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        try
        {
            // Restarts the countdown at the value in txtTime.
            this.lblTime.Text = this.txtTime.Text;
            // Refreshes the update panel so that the restarted countdown shows without a full page
            // reload.
            this.uppnlForAll.Update();
        }
        catch (Exception)
        {
        }
    }

    protected void txtTime_TextChanged(object sender, EventArgs e)
    {
        try
        {
            // A value of zero or below falls back to 30; for example, "-5" becomes "30" and the
            // label restarts at 30.
            if (GenericConversion.ConvertToInt32(this.txtTime.Text) <= 0)
            {
                this.txtTime.Text = "30";
            }
            this.lblTime.Text = this.txtTime.Text;
        }
        catch (Exception ex)
        {
            this.MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
}
