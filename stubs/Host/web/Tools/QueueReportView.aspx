<%@ Page Language="C#" Inherits="FendaVan.WebPluginFramework.Tools.QueueReportView" %>
