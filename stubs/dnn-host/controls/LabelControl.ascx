<%@ Control Language="C#" ClassName="LabelControl" %>
<%-- Stand-in for DNN's label control: the label of a field, for the control named by ControlName --%>
<script runat="server">
    public string Text { get; set; }
    public string Suffix { get; set; }
    public string ControlName { get; set; }
    public string HelpText { get; set; }

    protected string ForClientID
    {
        get
        {
            Control target = string.IsNullOrEmpty(ControlName) ? null : NamingContainer.FindControl(ControlName);
            return target == null ? "" : target.ClientID;
        }
    }
</script>
<label class="SubHead" for="<%= ForClientID %>" title="<%= HttpUtility.HtmlAttributeEncode(HelpText) %>"><%= HttpUtility.HtmlEncode(Text + Suffix) %></label>
