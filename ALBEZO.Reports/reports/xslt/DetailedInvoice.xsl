<?xml version="1.0" encoding="utf-8"?>
<!-- The detailed invoice: its number and date, per customer its details and expenses, per
     project its expenses and each billable time entry (task, description, rate, hours, amount,
     user as chosen) with the project's subtotal, then the bill. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>

  <xsl:template match="Report" mode="body">
    <xsl:call-template name="invoice-head"/>
    <xsl:for-each select="//Customer">
      <xsl:call-template name="customer"/>
      <xsl:if test="Date">
        <h3>Customer expenses</h3>
        <xsl:call-template name="rows">
          <xsl:with-param name="rows" select="Date"/>
          <xsl:with-param name="subtotal" select="SubTotal/@Amount"/>
        </xsl:call-template>
      </xsl:if>
      <xsl:for-each select="Project">
        <h3><xsl:value-of select="@Name"/></h3>
        <xsl:if test="DateExp">
          <xsl:call-template name="rows">
            <xsl:with-param name="rows" select="DateExp"/>
            <xsl:with-param name="subtotal" select="PrjSubTotal/@Amount"/>
          </xsl:call-template>
        </xsl:if>
        <xsl:if test="DateTaskExp">
          <xsl:call-template name="rows">
            <xsl:with-param name="rows" select="DateTaskExp"/>
            <xsl:with-param name="subtotal" select="TaskSubTotal/@Amount"/>
          </xsl:call-template>
        </xsl:if>
        <xsl:call-template name="rows">
          <xsl:with-param name="rows" select="Date"/>
        </xsl:call-template>
        <p class="subtotal">Subtotal: <xsl:value-of select="SubTotal/@Hours"/> hours, <xsl:value-of select="SubTotal/@Amount"/></p>
      </xsl:for-each>
    </xsl:for-each>
    <xsl:apply-templates select="//BillInfo"/>
  </xsl:template>
</xsl:stylesheet>
