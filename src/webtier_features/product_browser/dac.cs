/*
 * Reads rows of the Titles table into DataSets, using a connection string taken from the current
 * HTTP application state. Each method builds its own connection and adapter, opens the connection,
 * fills one named table and closes it again. Callers then read that table by name.
 */
using System.Web; 
using System.Data; 
using System.Data.SqlClient; 

namespace RichWebUI 
{
    public class DAC
    {
        public DAC()
        {
        }        
        
        public DataSet getProductTitle( string strCategory ) 
        {                      
            SqlConnection myConnection = new SqlConnection( HttpContext.Current.Application["CONNECTION_STRING"].ToString() );

            SqlDataAdapter myCommand;
            // An empty category falls back to a fixed query for 'business'. A null category takes
            // the parameterized branch instead and is sent as an empty string.
            if (strCategory == "")
                myCommand = new SqlDataAdapter( "select * from Titles where type = 'business'", myConnection );
            else
            {
                myCommand = new SqlDataAdapter( "select * from Titles where type = @type", myConnection );
                myCommand.SelectCommand.Parameters.AddWithValue( "@type", strCategory ?? "" );
            }
            DataSet ds = new DataSet();

            myConnection.Open();
            // Callers look the result up under the table name "Titles".
            myCommand.Fill( ds, "Titles" );
            myConnection.Close();
        
            return ds;
        }

        public DataSet getProductDetail( string strProdKey ) 
        {            
            SqlConnection myConnection = new SqlConnection( HttpContext.Current.Application["CONNECTION_STRING"].ToString() );
            SqlDataAdapter myCommand = new SqlDataAdapter( "select * from Titles where title_id = @titleId", myConnection );
            myCommand.SelectCommand.Parameters.AddWithValue( "@titleId", strProdKey ?? "" );
            DataSet ds = new DataSet();

            myConnection.Open();
            // The product page reads this table back under the name "TitleDetails".
            myCommand.Fill( ds, "TitleDetails" );
            myConnection.Close();
        
            return ds;
        }
    }
}
