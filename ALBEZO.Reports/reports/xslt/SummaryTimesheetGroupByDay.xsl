<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="summary.xsl"/>
  <xsl:variable name="group" select="'Day'"/>
</xsl:stylesheet>
