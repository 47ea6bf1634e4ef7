<%@ Page Language="C#" Inherits="FendaVan.WebPluginFramework.Tools.Messages" %>
<%-- Stand-in for the platform's message page: the signed-in user's messages. --%>
