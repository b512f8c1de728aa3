<%@ Application Inherits="WebHost.Global" Language="C#" %>
