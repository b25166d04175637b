/*
 * Looks up the title named by the titleid query string and binds it to a DataList on every
 * request. It uses its own fixed connection to a local pubs database rather than DAC's application
 * setting. Clicking the submit button only replaces the message markup.
 */
using System; 
using System.Web; 
using System.ComponentModel; 
using System.Data; 
using System.Data.SqlClient; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 

namespace RichWebUI 
{ 
    public partial class purchase : Page 
    {               
        protected HtmlGenericControl Message;                
        protected HtmlInputButton Submit1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected HtmlInputText Text1;
        protected HtmlInputText Text2;
        protected HtmlInputText Text3;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected DataList MyDataList;   

        private void Page_Load(Object Src, EventArgs E)
        {            
            String mySelectQuery = "select * from Titles where title_id = @titleId";
            SqlConnection myConnection = new SqlConnection("server=(local);database=pubs;Trusted_Connection=yes");
            SqlDataAdapter myCommand = new SqlDataAdapter(mySelectQuery, myConnection);
            // A missing titleid is sent as an empty string.
            myCommand.SelectCommand.Parameters.AddWithValue("@titleId", Request.QueryString["titleid"] ?? "");

            DataSet ds = new DataSet();
            // No explicit Open is made here; the adapter opens and closes the connection itself
            // during Fill.
            myCommand.Fill(ds, "Titles");

            MyDataList.DataSource = ds.Tables["Titles"].DefaultView;
            // This binds on postbacks as well, unlike the product page.
            MyDataList.DataBind();            
        }
        
        #region Web Form Designer generated code
        private void Page_Init(Object sender, EventArgs e)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Submit1.ServerClick += new EventHandler(Submit1_ServerClick);
        }
        #endregion

        public void Submit1_ServerClick(Object sender, EventArgs e) 
        {
            // Nothing is stored; only the message text changes.
            Message.InnerHtml = "<h2>Purchase Made!!!</h2>";
        }

   }
}
