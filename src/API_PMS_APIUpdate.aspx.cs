/*
 * Lets a logged-in user pull pending orders and customer addresses from a remote REST service,
 * show them in a paged grid, and save them through TransactionManager. The fetch buttons bind the
 * grid, keep a DataSet copy in ViewState for paging, and reveal only their own save section. The
 * save buttons call the service again on their own, so they never read what the grid shows. A
 * timer counts lblTime down once per tick and runs both saves when it reaches zero, restarting
 * from the interval in txtTime.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;

using System.Net;
using System.IO;
using Newtonsoft.Json;
using MiviVik;

public partial class API_PMS_APIUpdate : System.Web.UI.Page
{
    /// <summary>
    /// ViewState keys shared by the getter and setter of the matching properties below.
    /// </summary>
    const string kMasterDataSet = "vsMasterDataSet";
    const string kMasterID = "vsMasterID";

    #region Page Objects

    /// <summary>
    /// Stored as an object in ViewState and read back by parsing its string form; a missing entry
    /// gives Guid.Empty.
    /// </summary>
    private Guid vsMasterID
    {
        get
        {
            if (ViewState[kMasterID] != null)
                return new Guid(ViewState[kMasterID].ToString());
            else
                return Guid.Empty;
        }
        set
        {
            ViewState[kMasterID] = value;
        }
    }

    /// <summary>
    /// Lives in ViewState, so it travels to the browser and back with every postback; it is null
    /// until a fetch button has run, and paging depends on it.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        get
        {
            if (ViewState[kMasterDataSet] != null)
                return (ViewState[kMasterDataSet] as DataSet);
            else
                return null;
        }
        set
        {
            ViewState[kMasterDataSet] = value;
        }
    }
    #endregion

    #region PageLoad
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A session with no company name is sent to the login page before any control is
            // touched.
            if (string.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }
            // Hidden on every request, so a message shows only on the postback that raised it.
            MessageBox.Visible = false;
            // Registered on every request, not only the first, so the Enter-key binding is present
            // after each postback.
            SetCtrlFocus();
            // First load only: both the interval and the countdown start at 30, the header takes
            // the menu name when one is found, and both save sections stay hidden until a fetch.
            if (!Page.IsPostBack)
            {
                txtTime.Text = "30";
                lblTime.Text = "30";
                string strName = Helper.GetMenuName("FMS MANAGEMENT");

                if (!string.IsNullOrEmpty(strName))
                {
                    lblheader.Text = strName;
                }

                VisibleEnable(false);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    #endregion

    #region Control Event
    private void SetCtrlFocus()
    {
        EnterKeyHelper.AddAttributesTxtBoxToButton(txtTime, btnRefresh);
    }

    private void ClearControl()
    {
        vsMasterID = Guid.Empty;
    }

    private void DisableEnable(bool flag)
    {
    }

    /// <summary>
    /// Shows or hides both save sections together; each fetch handler first hides both, then
    /// reveals only its own, so at most one is visible at a time.
    /// </summary>
    private void VisibleEnable(bool flag)
    {
        htmlSavePendingOrder.Visible = flag;
        htmlSaveCustomerAddress.Visible = flag;
        
    }


    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {


            grdMasterView.DataSource = null;
            grdMasterView.DataBind();
            // Only the grid and vsMasterID are reset here; vsMasterDataSet keeps its last value.
            ClearControl();
            SetCtrlFocus();
            DisableEnable(true);
            VisibleEnable(false);
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Changes the page only when vsMasterDataSet is set, and binds the grid to it again.
    /// </summary>
    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null)
            {
                grdMasterView.PageIndex = e.NewPageIndex;
                grdMasterView.DataSource = vsMasterDataSet.Tables[0];
                grdMasterView.DataBind();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    protected void grdMasterView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // Hides the column at index 1 in header and data rows, so it stays in the bound data
            // but not on screen; with columns 0, 1 and 2, only 0 and 2 show. Footer rows keep it.
            if ((e.Row.RowType == DataControlRowType.DataRow) || (e.Row.RowType == DataControlRowType.Header))
            {
                e.Row.Cells[1].Visible = false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
    }
    #endregion

    #region ControlEvent
    /// <summary>
    /// Sends one GET, reads the whole body as a string and deserializes it. If the body
    /// deserializes to null, reading Data throws, the error is shown, and the grid keeps its
    /// earlier contents.
    /// </summary>
    protected void btnPendingOrder_Click(object sender, EventArgs e)
    {
        try
        {


            CF_PMS_PendingOrder_API_Data objPendingOrder = null;
            string URL = "http://test.api.pms-gateway.example/pms/api/rest/ProjectManagement/Get_System_Pending_Order?tocken=YOUR_API_TOKEN";

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
            request.Method = "GET";
            request.ContentType = "application/json";

            // HttpWebRequest throws a WebException for error status codes, which ends up in the
            // catch below.
            WebResponse objWebResponse = request.GetResponse();

            Stream objstream = objWebResponse.GetResponseStream();
            StreamReader objStreamReader = new StreamReader(objstream);
            string apiStatusJSON = objStreamReader.ReadToEnd();
            objstream.Dispose();
            objStreamReader.Dispose();
            objPendingOrder = JsonConvert.DeserializeObject<CF_PMS_PendingOrder_API_Data>(apiStatusJSON);

            grdMasterView.DataSource = objPendingOrder.Data;
            grdMasterView.DataBind();
            // Converted after binding, so paging later rebinds from this copy and does not call
            // the service again.
            vsMasterDataSet = GenericConversion.ConvertToDataSet(objPendingOrder.Data);

            DisableEnable(false);

            objPendingOrder = new CF_PMS_PendingOrder_API_Data();
            objPendingOrder.Status = true;
            VisibleEnable(false);
            htmlSavePendingOrder.Visible = true;
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }

    }

    /// <summary>
    /// Fetches again instead of using the grid or vsMasterDataSet, so it saves what the service
    /// returns now. Each order is saved on its own with the session's EmployeeID; an exception
    /// partway leaves earlier orders saved and the rest unsaved, and SUCCESS is not shown. A null
    /// body or null Data saves nothing yet still shows SUCCESS.
    /// </summary>
    protected void btnSavePendingOrder_Click(object sender, EventArgs e)
    {
        try
        {


            CF_PMS_PendingOrder_API_Data objPendingOrder = null;
            string URL = "http://test.api.pms-gateway.example/pms/api/rest/ProjectManagement/Get_System_Pending_Order?tocken=YOUR_API_TOKEN";

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
            request.Method = "GET";
            request.ContentType = "application/json";

            WebResponse objWebResponse = request.GetResponse();

            Stream objstream = objWebResponse.GetResponseStream();
            StreamReader objStreamReader = new StreamReader(objstream);
            string apiStatusJSON = objStreamReader.ReadToEnd();
            objstream.Dispose();
            objStreamReader.Dispose();
            objPendingOrder = JsonConvert.DeserializeObject<CF_PMS_PendingOrder_API_Data>(apiStatusJSON);

            if (objPendingOrder != null && objPendingOrder.Data != null)
            {
                foreach (PendingOrder pendingOrder in objPendingOrder.Data)
                {
                    TransactionManager.SavePendingOrder(pendingOrder, SessionManager.EmployeeID);
                }
            }
            MessageBox.Show(Message.MessageType.Information, "SUCCESS");
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }

    }

    /// <summary>
    /// Makes one request per CPSCode row and rebinds the grid each time with the addresses of every
    /// code so far. No rows means no request and an unchanged grid, yet the save section is still
    /// shown.
    /// </summary>
    protected void btnCustomerAddress_Click(object sender, EventArgs e)
    {
        try
        {


            CF_PMS_CustomerAddress_API_Data objCustomer = null;
            List<CustomerAddress> addresses = new List<CustomerAddress>();
            // Each row's CPSCode becomes one request, made in row order.
            DataSet dsPMSMasterCodes =  InformationManager.GetPMSJobOrderMasterCPSCode();

            if (dsPMSMasterCodes != null && dsPMSMasterCodes.Tables.Count > 0 && dsPMSMasterCodes.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsPMSMasterCodes.Tables[0].Rows.Count; i++)
                {

                    string URL = "http://test.api.pms-gateway.example/pms/api/rest/ProjectManagement/GET_CUSTOMER_ADDRESS?tocken=YOUR_API_TOKEN&cps_code=" + dsPMSMasterCodes.Tables[0].Rows[i]["CPSCode"].ToString();
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
                    request.Method = "GET";
                    request.ContentType = "application/json";

                    WebResponse objWebResponse = request.GetResponse();

                    Stream objstream = objWebResponse.GetResponseStream();
                    StreamReader objStreamReader = new StreamReader(objstream);
                    string apiStatusJSON = objStreamReader.ReadToEnd();
                    objstream.Dispose();
                    objStreamReader.Dispose();
                    objCustomer = JsonConvert.DeserializeObject<CF_PMS_CustomerAddress_API_Data>(apiStatusJSON);

                    // A body that deserializes to null throws here; the error is shown and the
                    // grid keeps the addresses bound on the previous pass.
                    if (objCustomer.Data != null)
                    {
                        addresses.AddRange(objCustomer.Data);
                    }
                    // Rebinding inside the loop: three codes returning 2, 0 and 1 addresses leave
                    // the grid with 2, 2 and then 3 rows.
                    grdMasterView.DataSource = addresses;
                    grdMasterView.DataBind();
                    // Replaced on every pass, so after the last pass it holds the addresses of
                    // every code.
                    vsMasterDataSet = GenericConversion.ConvertToDataSet(addresses);

                    DisableEnable(false);

                    objCustomer = new CF_PMS_CustomerAddress_API_Data();
                    objCustomer.Status = true;
                }
            }

            VisibleEnable(false);
            htmlSaveCustomerAddress.Visible = true;
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }

    }


    /// <summary>
    /// Walks the same code list as the fetch handler, but a null body or null Data is skipped
    /// rather than thrown on. An exception at any code stops the codes after it, and SUCCESS is not
    /// shown.
    /// </summary>
    protected void btnSaveCustomerAddress_Click(object sender, EventArgs e)
    {
        try
        {


            CF_PMS_CustomerAddress_API_Data objCustomer = null;
            DataSet dsPMSMasterCodes = InformationManager.GetPMSJobOrderMasterCPSCode();

            if (dsPMSMasterCodes != null && dsPMSMasterCodes.Tables.Count > 0 && dsPMSMasterCodes.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsPMSMasterCodes.Tables[0].Rows.Count; i++)
                {

                    string URL = "http://test.api.pms-gateway.example/pms/api/rest/ProjectManagement/GET_CUSTOMER_ADDRESS?tocken=YOUR_API_TOKEN&cps_code=" + dsPMSMasterCodes.Tables[0].Rows[i]["CPSCode"].ToString();

                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
                    request.Method = "GET";
                    request.ContentType = "application/json";


                    WebResponse objWebResponse = request.GetResponse();

                    Stream objstream = objWebResponse.GetResponseStream();
                    StreamReader objStreamReader = new StreamReader(objstream);
                    string apiStatusJSON = objStreamReader.ReadToEnd();
                    objstream.Dispose();
                    objStreamReader.Dispose();
                    objCustomer = JsonConvert.DeserializeObject<CF_PMS_CustomerAddress_API_Data>(apiStatusJSON);

                    if (objCustomer != null && objCustomer.Data != null)
                    {
                        foreach (CustomerAddress customerAddress in objCustomer.Data)
                        {
                            TransactionManager.SaveCustomerAddress(customerAddress, SessionManager.EmployeeID);
                        }
                    }
                }
            }

            MessageBox.Show(Message.MessageType.Information, "SUCCESS");
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }

    }
    #endregion

    /// <summary>
    /// Runs on every timer postback and counts lblTime down by one per tick. When it reaches zero
    /// or below, it resets to txtTime and saves pending orders, then customer addresses. Any exception
    /// here is swallowed, so a failed automatic save leaves no error message on screen.
    /// </summary>
    protected void tm_Tick(object sender, EventArgs e)
    {

        try
        {

            
            // With the label at "3", this writes "2"; the save branch below runs on the tick that
            // writes "0".
            lblTime.Text = (GenericConversion.ConvertToInt16(lblTime.Text) - 1).ToString();

            if (GenericConversion.ConvertToInt16(lblTime.Text) <= 0)
            {
                // Resets to the interval in txtTime, so an interval typed by the user lasts
                // through every automatic save.
                lblTime.Text = txtTime.Text;
                // Orders are saved before addresses. Each save handler catches its own exceptions,
                // so a failed order save does not stop the address save.
                btnSavePendingOrder_Click(sender, e);

                btnSaveCustomerAddress_Click(sender, e);

                // Asks the update panel to render again after the saves and the countdown reset.
                uppnlForAll.Update();
            }

        }
        catch (System.Exception ex)
        {

        }
    }
    protected void btnStopTimer_Click(object sender, EventArgs e)
    {
        try
        {
            // The button text follows the timer state, so it always names the action the next
            // click will take.
            if (tm.Enabled == true)
            {
                tm.Enabled = false;
                btnStopTimer.Text = "Start Timer";
            }
            else
            {
                tm.Enabled = true;
                btnStopTimer.Text = "Stop Timer";
            }
        }
        catch (System.Exception ex)
        {

        }
    }
    /// <summary>
    /// Resets to the interval in txtTime.
    /// </summary>
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        try
        {

            // With txtTime at 30, the label reads 30 and the next tick shows 29.
            lblTime.Text = txtTime.Text;
            uppnlForAll.Update();
        }
        catch (System.Exception ex)
        {

        }
    }
    protected void txtTime_TextChanged(object sender, EventArgs e)
    {
        try
        {
            // A value of zero or below becomes 30; for example "0" and "-5" both become "30",
            // while "45" is kept. The countdown then restarts from that value.
            if (GenericConversion.ConvertToInt32(txtTime.Text) <= 0)
            {
                txtTime.Text = "30";
            }
            lblTime.Text = txtTime.Text;
        }
        catch (System.Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
}
