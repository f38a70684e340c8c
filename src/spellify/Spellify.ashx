<%@ WebHandler Language="C#" Class="Spellify.spellify.Spellify" %>
