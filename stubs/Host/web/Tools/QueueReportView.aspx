<%@ Page Language="C#" Inherits="FendaVan.WebPluginFramework.Tools.QueueReportView" %>
<%-- Stand-in for the platform's page of a queued (background) report's result. --%>
