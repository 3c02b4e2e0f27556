<%@ WebService Language="C#" Class="ReportingWebService" %>
