// Qualifications partielles "HtmlOptions.X" et "Enums.X" écrites par les écrans sous "using AmiLite".
global using HtmlOptions = AmiLite.HtmlOptions;
global using Enums = AmiLite.Enums;
