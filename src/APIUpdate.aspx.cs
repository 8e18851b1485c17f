using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MiviVik;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class API_APIUpdate : System.Web.UI.Page
{
    #region ViewState Constants

    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";
    #endregion

    #region ViewState Properties
    Guid vsMasterID
    {
        get
        {
            // View state holds the Guid, and it is read back by parsing its string form. When
            // nothing is stored, Guid.Empty is returned.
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

    DataSet vsMasterDataSet
    {
        get
        {
            // Returns null until one of the load buttons has stored a list.
            if (ViewState[kMasterDataSet] != null)
                return ViewState[kMasterDataSet] as DataSet;
            else
                return null;
        }
        set
        {
            ViewState[kMasterDataSet] = value;
        }
    }
    #endregion

    #region Application Events
    /// <summary>
    /// Page Load Event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Response.Redirect ends the request by throwing ThreadAbortException, so nothing
            // below runs for a session without a company name.
            if (String.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }

            MessageBox.Visible = false;
            // Runs on every request, postbacks included, so Enter in txtTime triggers btnRefresh
            // after each round trip.
            SetCtrlFocus();
            if (!Page.IsPostBack)
            {
                // The period and the countdown both start at 30 on first load. After that, both
                // are carried by the controls' own state.
                txtTime.Text = "30";
                lblTime.Text = "30";
                string strMenuName = Helper.GetMenuName("FMS MANAGEMENT");
                // The default header is kept when no menu name is configured.
                if (!string.IsNullOrEmpty(strMenuName))
                {
                    lblheader.Text = strMenuName;
                }
                // No list is loaded yet, so every save panel starts hidden.
                VisibleEnable(false);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }

    }

    #endregion

    #region Private Methods
    /// <summary>
    /// To set Focus on Control after Round Trip
    /// </summary>
    private void SetCtrlFocus()
    {
        EnterKeyHelper.AddAttributesTxtBoxToButton(txtTime, btnRefresh);

    }
    /// <summary>
    /// to clear the page control    
    /// </summary>
    private void ClearControl()
    {
        // Guid.Empty is the value the getter also returns when nothing is stored, so clearing and
        // never setting look the same.
        vsMasterID = Guid.Empty;
    }
    /// <summary>
    /// Toenable/disable controls on page
    /// </summary>
    /// <param name="flag"></param>
    private void DisableEnable(bool flag)
    {
    }
    /// <summary>
    /// to visible/invisible controls on page
    /// </summary>
    /// <param name="flag"></param>
    private void VisibleEnable(bool flag)
    {
        htmlSaveStateMaster.Visible = flag;
        htmlSaveCityMaster.Visible = flag;
        htmlBranchMasterSave.Visible = flag;
        htmlVendorMasterSave.Visible = flag;
        htmlItemMasterSave.Visible = flag;
    }

    #endregion

    #region Cancel Button Event
    /// <summary>
    /// To Cancel Button Event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            // Binding a null source clears the rows and leaves an empty grid.
            grdMasterView.DataSource = null;
            grdMasterView.DataBind();
            ClearControl();
            SetCtrlFocus();
            DisableEnable(true);
            // All save panels are hidden until another list is loaded.
            VisibleEnable(false);
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    #endregion

    #region GridView Events
    /// <summary>
    /// Grid page index event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            // Paging needs a list loaded by one of the load buttons. Without one, nothing happens
            // and the page index stays as it was.
            if (vsMasterDataSet != null)
            {
                grdMasterView.PageIndex = e.NewPageIndex;
                // Paging rebinds from the first table of the converted DataSet, while a load binds
                // the Data list directly. Both sources must give the same columns.
                grdMasterView.DataSource = vsMasterDataSet.Tables[0];
                grdMasterView.DataBind();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// grid row data bound event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdMasterView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if ((e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header))
            {
                // The second column is hidden in both the header and the data rows, so the header
                // stays lined up with the cells. The grid must have at least two columns, or the
                // indexer throws.
                e.Row.Cells[1].Visible = false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// Grid Row Created event 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
    }
    #endregion



    #region API DATA
    /// <summary>
    /// Vendor  Information
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnVendorMaster_Click(object sender, EventArgs e)
    {
        try
        {
            CFVendorAPI_Data VendorMasterinfo = null;

            var url = "http://test.api.example/service/api/rest/CCP/MasterInfo/VendorInfoList?tocken=YOUR_API_TOKEN&VendorName=0&CityName=0";

            // Create a request for the URL. 		
            WebRequest request = WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "application/json";
            // Get the response.
            WebResponse response = request.GetResponse();
            // Get the stream containing content returned by the server.
            System.IO.Stream dataStream = response.GetResponseStream();
            // Open the stream using a StreamReader for easy access.
            StreamReader reader = new StreamReader(dataStream);
            // Read the content.
            string responseFromServer = reader.ReadToEnd();
            // Clean up the streams.
            dataStream.Dispose();
            reader.Dispose();

            // If the body deserializes to null, the Data access below throws and the catch shows
            // the message. A non-success HTTP status makes GetResponse throw a WebException, which
            // is caught the same way.
            VendorMasterinfo = Newtonsoft.Json.JsonConvert.DeserializeObject<CFVendorAPI_Data>(responseFromServer);

            grdMasterView.DataSource = VendorMasterinfo.Data;
            grdMasterView.DataBind();
            // The list is also kept as a DataSet in view state, so paging can rebind it without
            // calling the service again.
            vsMasterDataSet = GenericConversion.ConvertToDataSet(VendorMasterinfo.Data);

            DisableEnable(false);

            VendorMasterinfo = new CFVendorAPI_Data();
            VendorMasterinfo.Status = true;
            // All save panels are hidden first and then only the vendor one is shown, so only the
            // save that matches the loaded list is offered.
            VisibleEnable(false);
            htmlVendorMasterSave.Visible = true;

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }


    /// <summary>
    /// Vendor  Information
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSaveVendorMaster_Click(object sender, EventArgs e)
    {
        try
        {
            CFVendorAPI_Data VendorMasterinfo = null;

            // The list is fetched again rather than read from the grid or view state, so the saved
            // rows are what the service returns now, not what was shown. This URL must stay in
            // step with the one in btnVendorMaster_Click.
            var url = "http://test.api.example/service/api/rest/CCP/MasterInfo/VendorInfoList?tocken=YOUR_API_TOKEN&VendorName=0&CityName=0";

            // Create a request for the URL. 		
            WebRequest request = WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "application/json";
            // Get the response.
            WebResponse response = request.GetResponse();
            // Get the stream containing content returned by the server.
            System.IO.Stream dataStream = response.GetResponseStream();
            // Open the stream using a StreamReader for easy access.
            StreamReader reader = new StreamReader(dataStream);
            // Read the content.
            string responseFromServer = reader.ReadToEnd();
            // Clean up the streams.
            dataStream.Dispose();
            reader.Dispose();

            VendorMasterinfo = Newtonsoft.Json.JsonConvert.DeserializeObject<CFVendorAPI_Data>(responseFromServer);

            // A null response or a null Data list saves nothing and still falls through to the
            // success message.
            if (VendorMasterinfo != null)
            {
                if (VendorMasterinfo.Data != null)
                {
                    foreach (Vendor Vendorinfo in VendorMasterinfo.Data)
                    {
                        // Rows are saved one at a time under the session's EmployeeID. An
                        // exception stops the loop, and rows already passed to SaveVendorMaster
                        // are not undone here.
                        TransactionManager.SaveVendorMaster(Vendorinfo, SessionManager.EmployeeID);
                    }
                  
                }
            }

            MessageBox.Show(Message.MessageType.Success, "SUCCESS");

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Branch Information/Office Detail
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnBranchMaster_Click(object sender, EventArgs e)
    {
        try
        {
            CFBranchAPI_Data Branchinfo = null;

            var url = "http://test.api.example/service/api/rest/CCP/MasterInfo/BranchInfoList?tocken=YOUR_API_TOKEN";

            // Create a request for the URL. 		
            WebRequest request = WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "application/json";
            // Get the response.
            WebResponse response = request.GetResponse();
            // Get the stream containing content returned by the server.
            System.IO.Stream dataStream = response.GetResponseStream();
            // Open the stream using a StreamReader for easy access.
            StreamReader reader = new StreamReader(dataStream);
            // Read the content.
            string responseFromServer = reader.ReadToEnd();
            // Clean up the streams.
            dataStream.Dispose();
            reader.Dispose();

            Branchinfo = Newtonsoft.Json.JsonConvert.DeserializeObject<CFBranchAPI_Data>(responseFromServer);

            grdMasterView.DataSource = Branchinfo.Data;
            grdMasterView.DataBind();
            // Kept for paging. The branch save fetches the list afresh instead of reading this
            // copy.
            vsMasterDataSet = GenericConversion.ConvertToDataSet(Branchinfo.Data);

            DisableEnable(false);

            Branchinfo = new CFBranchAPI_Data();
            Branchinfo.Status = true;
            VisibleEnable(false);
            // Only the branch save panel is left visible after this load.
            htmlBranchMasterSave.Visible = true;

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }


    /// <summary>
    /// Branch Information/Office Detail
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSaveBranchMaster_Click(object sender, EventArgs e)
    {
        try
        {
            CFBranchAPI_Data Branchinfo = null;

            // Must match the URL in btnBranchMaster_Click, so the save acts on the list that was
            // shown.
            var url = "http://test.api.example/service/api/rest/CCP/MasterInfo/BranchInfoList?tocken=YOUR_API_TOKEN";

            // Create a request for the URL. 		
            WebRequest request = WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "application/json";
            // Get the response.
            WebResponse response = request.GetResponse();
            // Get the stream containing content returned by the server.
            System.IO.Stream dataStream = response.GetResponseStream();
            // Open the stream using a StreamReader for easy access.
            StreamReader reader = new StreamReader(dataStream);
            // Read the content.
            string responseFromServer = reader.ReadToEnd();
            // Clean up the streams.
            dataStream.Dispose();
            reader.Dispose();

            Branchinfo = Newtonsoft.Json.JsonConvert.DeserializeObject<CFBranchAPI_Data>(responseFromServer);
            if (Branchinfo != null)
            {
                if (Branchinfo.Data != null)
                {
                    foreach (Branch Branchinfobj in Branchinfo.Data)
                    {
                        // Each branch is saved with the session's EmployeeID. An exception stops
                        // the remaining rows.
                        TransactionManager.SaveOfficeMaster(Branchinfobj, SessionManager.EmployeeID);
                    }
                }
            }

            MessageBox.Show(Message.MessageType.Success, "SUCCESS");

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }




    /// <summary>
    /// Itemmaster Information
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnItemMaster_Click(object sender, EventArgs e)
    {
        try
        {
            CFItemAPI_Data Itemmaster = null;

            var url = "http://test.api.example/service/api/rest/CCP/MasterInfo/ItemInfoList?tocken=YOUR_API_TOKEN&ItemName=0";

            // Create a request for the URL. 		
            WebRequest request = WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "application/json";
            // Get the response.
            WebResponse response = request.GetResponse();
            // Get the stream containing content returned by the server.
            System.IO.Stream dataStream = response.GetResponseStream();
            // Open the stream using a StreamReader for easy access.
            StreamReader reader = new StreamReader(dataStream);
            // Read the content.
            string responseFromServer = reader.ReadToEnd();
            // Clean up the streams.
            dataStream.Dispose();
            reader.Dispose();

            Itemmaster = Newtonsoft.Json.JsonConvert.DeserializeObject<CFItemAPI_Data>(responseFromServer);

            grdMasterView.DataSource = Itemmaster.Data;
            grdMasterView.DataBind();
            vsMasterDataSet = GenericConversion.ConvertToDataSet(Itemmaster.Data);

            DisableEnable(false);

            Itemmaster = new CFItemAPI_Data();
            Itemmaster.Status = true;
            VisibleEnable(false);
            // Only the item save panel is left visible after this load.
            htmlItemMasterSave.Visible = true;

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }


    /// <summary>
    /// Itemmaster Information
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSaveItemMaster_Click(object sender, EventArgs e)
    {
        try
        {
            CFItemAPI_Data Itemmaster = null;

            // Must match the URL in btnItemMaster_Click, so the save acts on the list that was
            // shown.
            var url = "http://test.api.example/service/api/rest/CCP/MasterInfo/ItemInfoList?tocken=YOUR_API_TOKEN&ItemName=0";

            // Create a request for the URL. 		
            WebRequest request = WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "application/json";
            // Get the response.
            WebResponse response = request.GetResponse();
            // Get the stream containing content returned by the server.
            System.IO.Stream dataStream = response.GetResponseStream();
            // Open the stream using a StreamReader for easy access.
            StreamReader reader = new StreamReader(dataStream);
            // Read the content.
            string responseFromServer = reader.ReadToEnd();
            // Clean up the streams.
            dataStream.Dispose();
            reader.Dispose();

            Itemmaster = Newtonsoft.Json.JsonConvert.DeserializeObject<CFItemAPI_Data>(responseFromServer);
            if (Itemmaster != null)
            {
                if (Itemmaster.Data != null)
                {
                    foreach (Item ItemmasterObj in Itemmaster.Data)
                    {
                        // Each item is saved with the session's EmployeeID. An exception stops the
                        // remaining rows.
                        TransactionManager.SaveItemMaster(ItemmasterObj, SessionManager.EmployeeID);
                    }
                }
            }
            MessageBox.Show(Message.MessageType.Success, "SUCCESS");

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }


    /// <summary>
    /// State  Information
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnStateMaster_Click(object sender, EventArgs e)
    {
        try
        {
            CFStateMasterAPI_Data StateMasterinfo = null;

            var url = "http://test.api.example/service/api/rest/CCP/MasterInfo/StateMasterList?tocken=YOUR_API_TOKEN";

            // Create a request for the URL. 		
            WebRequest request = WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "application/json";
            // Get the response.
            WebResponse response = request.GetResponse();
            // Get the stream containing content returned by the server.
            System.IO.Stream dataStream = response.GetResponseStream();
            // Open the stream using a StreamReader for easy access.
            StreamReader reader = new StreamReader(dataStream);
            // Read the content.
            string responseFromServer = reader.ReadToEnd();
            // Clean up the streams.
            dataStream.Dispose();
            reader.Dispose();

            StateMasterinfo = Newtonsoft.Json.JsonConvert.DeserializeObject<CFStateMasterAPI_Data>(responseFromServer);

            grdMasterView.DataSource = StateMasterinfo.Data;
            grdMasterView.DataBind();
            vsMasterDataSet = GenericConversion.ConvertToDataSet(StateMasterinfo.Data);

            DisableEnable(false);

            StateMasterinfo = new CFStateMasterAPI_Data();
            StateMasterinfo.Status = true;
            VisibleEnable(false);
            // Only the state save panel is left visible after this load.
            htmlSaveStateMaster.Visible = true;

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// State  Information
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSaveStateMaster_Click(object sender, EventArgs e)
    {
        try
        {
            CFStateMasterAPI_Data StateMasterinfo = null;

            // Must match the URL in btnStateMaster_Click, so the save acts on the list that was
            // shown.
            var url = "http://test.api.example/service/api/rest/CCP/MasterInfo/StateMasterList?tocken=YOUR_API_TOKEN";

            // Create a request for the URL. 		
            WebRequest request = WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "application/json";
            // Get the response.
            WebResponse response = request.GetResponse();
            // Get the stream containing content returned by the server.
            System.IO.Stream dataStream = response.GetResponseStream();
            // Open the stream using a StreamReader for easy access.
            StreamReader reader = new StreamReader(dataStream);
            // Read the content.
            string responseFromServer = reader.ReadToEnd();
            // Clean up the streams.
            dataStream.Dispose();
            reader.Dispose();

            StateMasterinfo = Newtonsoft.Json.JsonConvert.DeserializeObject<CFStateMasterAPI_Data>(responseFromServer);

            if (StateMasterinfo != null)
            {
                if (StateMasterinfo.Data != null)
                {
                    foreach (StateMaster StateMasterObj in StateMasterinfo.Data)
                    {
                        // Each state is saved with the session's EmployeeID. An exception stops
                        // the remaining rows.
                        TransactionManager.SaveStateMaster(StateMasterObj, SessionManager.EmployeeID);
                    }
                }
            }

            MessageBox.Show(Message.MessageType.Success, "SUCCESS");

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    #endregion


    /// <summary>
    /// City  Information
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCityMaster_Click(object sender, EventArgs e)
    {
        try
        {
            CFCityMasterAPI_Data CityMasterinfo = null;

            // Only cities for the fixed StateId in the query are fetched. The same value appears
            // in btnSaveCityMaster_Click and the two must be kept in step.
            var url = "http://test.api.example/service/api/rest/CCP/MasterInfo/CityMasterList?tocken=YOUR_API_TOKEN" + "&StateId=" + "32";

            // Create a request for the URL. 		
            WebRequest request = WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "application/json";
            // Get the response.
            WebResponse response = request.GetResponse();
            // Get the stream containing content returned by the server.
            System.IO.Stream dataStream = response.GetResponseStream();
            // Open the stream using a StreamReader for easy access.
            StreamReader reader = new StreamReader(dataStream);
            // Read the content.
            string responseFromServer = reader.ReadToEnd();
            // Clean up the streams.
            dataStream.Dispose();
            reader.Dispose();

            CityMasterinfo = Newtonsoft.Json.JsonConvert.DeserializeObject<CFCityMasterAPI_Data>(responseFromServer);

            grdMasterView.DataSource = CityMasterinfo.Data;
            grdMasterView.DataBind();
            vsMasterDataSet = GenericConversion.ConvertToDataSet(CityMasterinfo.Data);

            DisableEnable(false);

            CityMasterinfo = new CFCityMasterAPI_Data();
            CityMasterinfo.Status = true;
            VisibleEnable(false);
            // Only the city save panel is left visible after this load.
            htmlSaveCityMaster.Visible = true;

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// City  Information
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSaveCityMaster_Click(object sender, EventArgs e)
    {
        try
        {
            CFCityMasterAPI_Data CityMasterinfo = null;

            // Must match the URL in btnCityMaster_Click, including the StateId value.
            var url = "http://test.api.example/service/api/rest/CCP/MasterInfo/CityMasterList?tocken=YOUR_API_TOKEN" + "&StateId=" + "32"; 

            // Create a request for the URL. 		
            WebRequest request = WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "application/json";
            // Get the response.
            WebResponse response = request.GetResponse();
            // Get the stream containing content returned by the server.
            System.IO.Stream dataStream = response.GetResponseStream();
            // Open the stream using a StreamReader for easy access.
            StreamReader reader = new StreamReader(dataStream);
            // Read the content.
            string responseFromServer = reader.ReadToEnd();
            // Clean up the streams.
            dataStream.Dispose();
            reader.Dispose();

            CityMasterinfo = Newtonsoft.Json.JsonConvert.DeserializeObject<CFCityMasterAPI_Data>(responseFromServer);
            if (CityMasterinfo != null)
            {
                if (CityMasterinfo.Data != null)
                {
                    foreach (CityMaster CityMasterObj in CityMasterinfo.Data)
                    {
                        // Each city is saved with the session's EmployeeID. An exception stops the
                        // remaining rows.
                        TransactionManager.SaveCityMaster(CityMasterObj, SessionManager.EmployeeID);
                    }
                }
            }
            MessageBox.Show(Message.MessageType.Success, "SUCCESS");

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Counts the label down by one per tick and, when it reaches zero or below, reloads it from
    /// txtTime and runs all five saves. With txtTime at 30, the saves run on the tick that takes
    /// the label from 1 to 0, and the label goes back to 30.
    /// </summary>
    protected void tm_Tick(object sender, EventArgs e)
    {
        try
        {
            // The label holds the live countdown and txtTime holds the period, so changing txtTime
            // only takes effect at the next reset.
            lblTime.Text = (GenericConversion.ConvertToInt16(lblTime.Text) - 1).ToString();
            if (GenericConversion.ConvertToInt16(lblTime.Text) <= 0)
            {
                lblTime.Text = txtTime.Text;

                // The saves run in this order: state, city, branch, vendor, item. Each handler
                // catches its own exceptions and shows them, so one failing list does not stop the
                // ones after it.
                btnSaveStateMaster_Click(sender, e);
                btnSaveCityMaster_Click(sender, e);
                btnSaveBranchMaster_Click(sender, e);
                btnSaveVendorMaster_Click(sender, e);
                btnSaveItemMaster_Click(sender, e);
                // The update panel is refreshed here so the reset label and save messages are sent
                // back with the timer's partial postback.
                uppnlForAll.Update();
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Toggles the timer. The button text always names the action the next click will take.
    /// </summary>
    protected void btnStopTimer_Click(object sender, EventArgs e)
    {
        try
        {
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
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Resets the countdown and runs only the branch save, not the other four.
    /// </summary>
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        try
        {
            lblTime.Text = txtTime.Text;
            btnSaveBranchMaster_Click(sender, e);
            uppnlForAll.Update();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// A period of zero or below is replaced by 30 before it is copied into the countdown label, so
    /// the timer never starts from a non-positive count.
    /// </summary>
    protected void txtTime_TextChanged(object sender, EventArgs e)
    {
        try
        {
            if (GenericConversion.ConvertToInt32(txtTime.Text) <= 0)
            {
                txtTime.Text = "30";
            }
            lblTime.Text = txtTime.Text;
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

}
