/*
 * Shows a list of business titles and, when one is selected, loads that title's row to fill a
 * details panel. Page_Init wires the list's selection event. Page_Load sets the list's data source
 * on every request but binds it only on the first one. On a postback, the selection handler
 * fetches the chosen title through DAC. It then fills the labels, image and purchase link, and
 * rebinds the list.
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
    public partial class Product : Page 
    {               
        protected Label DetailsTitle;        
        protected Label DetailsTitleId;
        protected Label DetailsPubId;
        protected Label DetailsType;
        protected Label DetailsPrice;
        protected HyperLink PurchaseLink;
        protected HtmlImage DetailsImage;
        protected DataList MyDataList;
        
        private void Page_Load(Object Src, EventArgs E)
        {            
            DAC myData = new DAC();
            // Passing "business" explicitly means DAC's empty-category fallback is not used here.
            DataSet ds = myData.getProductTitle("business");

            MyDataList.DataSource = ds.Tables["Titles"].DefaultView;
            // The data source is assigned on postbacks too, so the DataBind at the end of
            // MyDataList_Select has data. Binding only on the first load keeps the posted-back
            // list intact so its selection event can be raised.
            if ( !Page.IsPostBack )
                MyDataList.DataBind();
        }
        
        #region Web Form Designer generated code
        private void Page_Init(Object sender, EventArgs e)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            MyDataList.SelectedIndexChanged += new EventHandler(MyDataList_Select);
        }
        #endregion

        public void MyDataList_Select(Object sender, EventArgs e) 
        {                        
            // The key stored for the selected row is used as the title id in the detail query.
            String key = MyDataList.DataKeys[MyDataList.SelectedItem.ItemIndex].ToString();            
            DAC myData = new DAC();
            DataSet ds = myData.getProductDetail( key );
            // Only the first matching row is used.
            DataRowView r = ds.Tables["TitleDetails"].DefaultView[0];                                                    

            // The image path is built from the title id, e.g. "BU1032" gives
            // "images/title-BU1032.gif".
            DetailsImage.Src = "images/title-" + r["title_id"]+ ".gif";
            DetailsPubId.Text  = "<b>Publisher ID: </b>" + r["pub_id"].ToString() + "<br>";
            DetailsTitleId.Text  = "<b>Title ID: </b>" + r["title_id"].ToString() + "<br>";
            DetailsType.Text   = "<b>Category: </b>" + r["type"].ToString() + "<br>";
            DetailsPrice.Text  = "<b>Price: </b> $ " + r["price"].ToString() + "<p>";
            PurchaseLink.Text = "<img border='0' src='/quickstart/aspplus/images/purchase_book.gif' >";      
            // The purchase page reads this titleid query value to look up the same title.
            PurchaseLink.NavigateUrl = "purchase.aspx?titleid=" + r["title_id"].ToString();

            DetailsTitle.Text = r["title"].ToString();                                    
            DetailsImage.Visible = true;
            
            // Rebinding after the selection renders the list with the newly selected item.
            MyDataList.DataBind();
        }
   }
}
