<%@ Page Language="C#" MasterPageFile="~/Shared/Site1.Master" AutoEventWireup="True" CodeBehind="WorkAnalyse.aspx.cs" Inherits="FendaVan.Web.Pages.Reports.WorkAnalyse" %>
