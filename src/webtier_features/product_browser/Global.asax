<%@ Application Language="C#" %>
<script runat="server">
    void Application_Start(Object sender, EventArgs e)
    {
        Application["CONNECTION_STRING"] = "server=(local);database=pubs;Trusted_Connection=yes";
    }
</script>
