<%@ Page Language="C#" Inherits="Common.Business.BaseHelp" AutoEventWireup="true" %>
