<%@ Application Inherits="e_saathi.MvcApplication" Language="C#" %>
