<?xml version="1.0" encoding="utf-8"?>
<!-- The detailed timesheet and detailed expenses reports: per day, week or month (a Date
     element) its entries with their columns and the subtotal, then the total. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>

  <xsl:template match="Report" mode="body">
    <xsl:for-each select="Date">
      <h3><xsl:value-of select="@Value"/><xsl:if test="@From"><xsl:value-of select="@From"/> - <xsl:value-of select="@To"/></xsl:if></h3>
      <xsl:call-template name="rows">
        <xsl:with-param name="rows" select="*[not(self::SubTotal)]"/>
        <xsl:with-param name="subtotal" select="SubTotal"/>
      </xsl:call-template>
    </xsl:for-each>
    <p class="total">Total: <xsl:value-of select="Total"/></p>
  </xsl:template>
</xsl:stylesheet>
